/*
 * Keeps a shape's target width and height for one list entry, where each dimension is either fixed
 * or drawn at random from its own min–max pair when its type string is "range". Values travel as a
 * list of eight strings: getData writes them and setDataFromXML reads them back in the same order.
 * Clicking the entry clears every highlight through the list controller, shows its own edge, and
 * opens the "size" settings panel for this entry's shape reference and list index. The visible
 * label shows "rnd" in place of any randomized dimension.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class changeSize : MonoBehaviour, IPointerDownHandler
{
    public listController list;

    public codeItemData itemData;
    public string codeType = "changeSize";
    public float changeSizeWidth = 0;
    public float changeSizeHeight = 0;
    public GameObject sizeGameObject;
    public GameObject highlightEdge;
    public DragController dragCont;
    Transform gameRef;

    public Text displayedVal;

    /// <summary>
    /// Passed to list.showSettings on click; setProperties, setListAndShapeNumbers and
    /// setShapeRefNum all overwrite it.
    /// </summary>
    int objectRefNum; // this is holder value for the object type
    string objectRefType;
    /// <summary>
    /// Only the exact string "range" randomizes width between rndVal1 and rndVal2; any other value
    /// makes getSizeW return changeSizeWidth.
    /// </summary>
    public string randomTypeW = "none";
    public string randomTypeH = "none";
    /// <summary>
    /// rndVal1 and rndVal2 bound the width, rndVal3 and rndVal4 bound the height.
    /// </summary>
    public float rndVal1 = 20;
    public float rndVal2 = 200;
    public float rndVal3 = 20;
    public float rndVal4 = 200;

    void Start()
    {
        highlightEdge.SetActive(false); // hide shape highlight
    }
    public void setProperties(string type, int val, int count)
    {
        objectRefNum = val;
        objectRefType = type;
        itemData.listNum = count;
    }
    public void setListIndex(int num)
    {
        itemData.listNum = num;
    }
    public int getListIndex()
    {
        return itemData.listNum;
    }
    public void setData(float w, float h)
    {
        setChangeSize(w, h);
    }
    public void setDataFromXML(List<string> dataVals)
    {
        // Expects at least eight entries. A failed parse writes 0 into the field. The random types
        // are assigned before setChangeSize so the label already shows "rnd" where needed.
        float.TryParse(dataVals[0], out changeSizeWidth);
        float.TryParse(dataVals[1], out changeSizeHeight);
        randomTypeW = dataVals[2];
        randomTypeH = dataVals[3];
        setChangeSize(changeSizeWidth, changeSizeHeight);
        // The bounds are read after the label is built, since the label never shows them.
        float.TryParse(dataVals[4], out rndVal1);
        float.TryParse(dataVals[5], out rndVal2);
        float.TryParse(dataVals[6], out rndVal3);
        float.TryParse(dataVals[7], out rndVal4);
    }
    public void setListAndShapeNumbers(int l, int s)
    {
        objectRefNum = s;
        itemData.shapeNumber = s;
    }
    public List<string> getData()
    {
        // Indexes 0 to 7 here must match the ones setDataFromXML reads.
        List<string> outList = new List<string>();
        outList.Add(changeSizeWidth.ToString());
        outList.Add(changeSizeHeight.ToString());
        outList.Add(randomTypeW);
        outList.Add(randomTypeH);
        outList.Add(rndVal1.ToString());
        outList.Add(rndVal2.ToString());
        outList.Add(rndVal3.ToString());
        outList.Add(rndVal4.ToString());
        return outList;
    }
    public void setRndValsWidth(float v1, float v2)
    {
        rndVal1 = v1;
        rndVal2 = v2;
    }
    public void setRndValsHeight(float v3, float v4)
    {
        rndVal3 = v3;
        rndVal4 = v4;
    }
    public float getRndVal1()
    {
        return rndVal1;
    }
    public float getRndVal2()
    {
        return rndVal2;
    }
    public float getRndVal3()
    {
        return rndVal3;
    }
    public float getRndVal4()
    {
        return rndVal4;
    }
    public float getSizeW()
    {
        // A new value is drawn on every call, so repeated calls give different sizes; with bounds
        // 20 and 200 the result lies between 20 and 200.
        float outVal = changeSizeWidth;
        if (randomTypeW == "range") 
        {
            Debug.Log("min:" + rndVal1.ToString() + " max:" + rndVal2.ToString());
            outVal = UnityEngine.Random.Range(rndVal1, rndVal2);
        }
        return outVal;
    }
    public float getSizeH()
    {
        float outVal = changeSizeHeight;
        if (randomTypeH == "range")
        {
            outVal = UnityEngine.Random.Range(rndVal3, rndVal4);
        }
        return outVal;
    }

    public int getShapeRefNum()
    {
        return objectRefNum;
    }
    public void setShapeRefNum(int sn)
    {
        objectRefNum = sn;
    }
    /// <summary>
    /// The fields are set before the label is built.
    /// </summary>
    public void setChangeSize(float w, float h)
    {
        // Example: w=50, h=80 with randomTypeH "range" gives the label "50,rnd".
        changeSizeWidth = w;
        changeSizeHeight = h;
        string val1 = changeSizeWidth.ToString();
        string val2 = changeSizeHeight.ToString();
        if (randomTypeW == "range")
        {
            val1 = "rnd";
        }
        if (randomTypeH == "range")
        {
            val2 = "rnd";
        }
        displayedVal.text = val1 + "," + val2;
    }
    public void highlightOff()
    {
        highlightEdge.SetActive(false); // hide panel highlight fron when drag is complete
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Clearing all highlights first keeps this entry's edge, turned on next, from being hidden
        // again.
        list.hideAllHighLights();
        highlightEdge.SetActive(true);
        gameRef = GetComponent<Transform>();
        list.showSettings("size", gameRef, objectRefType, objectRefNum, itemData.listNum);
    }
    public void startDrag()
    {
        dragCont.dragFromList();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Holds one set-position step of the code list: the position type, the x and y values, the shape
 * it targets and its place in the list. getData writes type, x and y as three strings, and
 * setDataFromXML reads them back in that order and picks the label. A tap selects the block and
 * opens its settings through the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A set-position step in the code list: "fixed" places the shape at setPosX,setPosY from the
/// middle of the scene, "mouse" follows the pointer while the button is held.
/// </summary>
public class setPosition : MonoBehaviour, IPointerDownHandler
{
    public listController list;

    public codeItemData itemData;
    public string type = "fixed";
    public float setPosX = 0;
    public float setPosY = 0;
    public GameObject setPosGameObject;
    public GameObject highlightEdge;
    public DragController dragCont;

    public Text displayedVal;

    int objectRefNum;
    string objectRefType;

    void Start()
    {
        highlightEdge.SetActive(false);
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
    public void setDataFromXML(List<string> dataVals)
    {
        // Reads type, x and y in the order that getData writes them; a coordinate that fails to
        // parse becomes 0.
        type = dataVals[0];
        float.TryParse(dataVals[1], out setPosX);
        float.TryParse(dataVals[2], out setPosY);
        // A fixed position shows as "x,y", so 10 and -5 give "10,-5"; for "mouse" the coordinates
        // stay stored, but the label shows mouse instead.
        displayedVal.text = setPosX.ToString() + "," + setPosY.ToString();
        if (type == "mouse")
        {
            displayedVal.text = "mouse";
        }
    }
    public void setListAndShapeNumbers(int l, int s)
    {
        objectRefNum = s;
        itemData.shapeNumber = s;
    }
    /// <summary>
    /// Gives 3 strings: type, x, y.
    /// </summary>
    public List<string> getData()
    {
        List<string> outList = new List<string>();
        outList.Add(type);
        // x and y are written for every type, so the list always has three entries for
        // setDataFromXML to index.
        outList.Add(setPosX.ToString());
        outList.Add(setPosY.ToString());
        return outList;
    }
    public string getType()
    {
        return type;
    }
    public float getSetPosX()
    {
        return setPosX;
    }
    public float getSetPosY()
    {
        return setPosY;
    }

    public int getShapeRefNum()
    {
        return objectRefNum;
    }
    public void setShapeRefNum(int sn)
    {
        objectRefNum = sn;
    }
    public void highlightOff()
    {
        highlightEdge.SetActive(false);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Other highlights are cleared first, so only this block stays marked, then the settings
        // keyed "setPosition" open.
        list.hideAllHighLights();
        highlightEdge.SetActive(true);
        list.showSettings("setPosition", transform, objectRefType, objectRefNum, itemData.listNum);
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

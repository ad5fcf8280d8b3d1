/*
 * Holds one rotation-point step of the code list: the point type, the x and y values, the shape it
 * targets and its place in the list. setData sets all three values and the label together, and
 * setDataFromXML parses the three saved strings and passes them through setData. getData writes
 * them back out in the same order. A tap selects the block and opens its settings through the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A set-rotation-point step in the code list: "topLeft" or "custom" (rotPtX,rotPtY) moves the
/// point the shape turns around; any other type leaves it in the middle.
/// </summary>
public class setRotation : MonoBehaviour, IPointerDownHandler
{
    public listController list;

    public codeItemData itemData;
    public string type = "topLeft";
    public float rotPtX = 0;
    public float rotPtY = 0;
    public GameObject rotationGameObject;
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
    /// <summary>
    /// Values and label change together here, so the label always matches the stored point.
    /// </summary>
    public void setData(string t, float x, float y)
    {
        type = t;
        rotPtX = x;
        rotPtY = y;
        displayedVal.text = type;
        // Only "custom" shows its coordinates, so 0.5 and 1 give "0.5,1"; any other type shows its
        // name.
        if (type == "custom")
        {
            displayedVal.text = rotPtX.ToString() + "," + rotPtY.ToString();
        }
    }
    public void setDataFromXML(List<string> dataVals)
    {
        // The coordinates are parsed into the fields first and then passed to setData with the
        // type; a value that fails to parse becomes 0.
        float.TryParse(dataVals[1], out rotPtX);
        float.TryParse(dataVals[2], out rotPtY);
        setData(dataVals[0], rotPtX, rotPtY);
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
        // Writes type, x and y in the order that setDataFromXML reads them.
        List<string> outList = new List<string>();
        outList.Add(type);
        outList.Add(rotPtX.ToString());
        outList.Add(rotPtY.ToString());
        return outList;
    }
    public string getType()
    {
        return type;
    }
    public float getRotPtX()
    {
        return rotPtX;
    }
    public float getRotPtY()
    {
        return rotPtY;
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
        list.hideAllHighLights();
        highlightEdge.SetActive(true);
        // The settings key is "setRotationPoint", which differs from the class name.
        list.showSettings("setRotationPoint", transform, objectRefType, objectRefNum, itemData.listNum);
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

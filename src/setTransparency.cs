/*
 * Holds one transparency step of the code list: the alpha value, the shape it targets and its
 * place in the list. getData saves the alpha as one string, and setDataFromXML reads it back and
 * updates the label. A tap selects the block and opens its settings through the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A set-transparency step in the code list: transVal is the shape's alpha, 0 clear to 1 solid.
/// </summary>
public class setTransparency : MonoBehaviour, IPointerDownHandler
{
    public listController list;

    public codeItemData itemData;
    /// <summary>
    /// Starts at half alpha, 0.5, on the scale from 0 to 1.
    /// </summary>
    public float transVal = 0.5f;
    public GameObject transGameObject;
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
        // A value that fails to parse becomes 0, the fully clear end of the scale; the value is
        // not clamped, so 1.5 is kept as it is.
        float.TryParse(dataVals[0], out transVal);
        displayedVal.text = transVal.ToString();
    }
    public void setListAndShapeNumbers(int l, int s)
    {
        objectRefNum = s;
        itemData.shapeNumber = s;
    }
    /// <summary>
    /// Gives 1 string: the alpha value.
    /// </summary>
    public List<string> getData()
    {
        List<string> outList = new List<string>();
        outList.Add(transVal.ToString());
        return outList;
    }
    public float getTransVal()
    {
        return transVal;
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
        // Other highlights are cleared first, and the settings open under the key "setTrans".
        list.showSettings("setTrans", transform, objectRefType, objectRefNum, itemData.listNum);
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

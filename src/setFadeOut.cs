/*
 * Holds one fade-out step of the code list: how long to wait, how long to fade, the shape it
 * targets and its place in the list. getData saves fade time, then wait time, and setDataFromXML
 * reads them back in the same order and updates the label. A tap selects the block and opens its
 * settings through the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A set-fade-out step in the code list: after waitTime seconds the shape fades to clear over
/// fadeTime seconds.
/// </summary>
public class setFadeOut : MonoBehaviour, IPointerDownHandler
{
    public listController list;

    public codeItemData itemData;
    public float fadeTime = 1;
    public float waitTime = 1;
    public GameObject fadeOutGameObject;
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
        float.TryParse(dataVals[0], out fadeTime);
        // Fade time is read first and wait time second, the order in which getData writes them;
        // either one that fails to parse becomes 0.
        float.TryParse(dataVals[1], out waitTime);
        // The label shows both values; a fadeTime of 1 and a waitTime of 2 give "1,2".
        displayedVal.text = fadeTime.ToString() + "," + waitTime.ToString();
    }
    public void setListAndShapeNumbers(int l, int s)
    {
        // s is stored both as the block's shape reference and in itemData.
        objectRefNum = s;
        itemData.shapeNumber = s;
    }
    /// <summary>
    /// Gives 2 strings: fade time, then wait time.
    /// </summary>
    public List<string> getData()
    {
        List<string> outList = new List<string>();
        outList.Add(fadeTime.ToString());
        outList.Add(waitTime.ToString());
        return outList;
    }
    public float getFadeTime()
    {
        return fadeTime;
    }
    public float getWaitTime()
    {
        return waitTime;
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
        // Other highlights are cleared first, so only this block is marked; the list then gets
        // this block's shape reference and list index.
        list.hideAllHighLights();
        highlightEdge.SetActive(true);
        list.showSettings("setFadeOut", transform, objectRefType, objectRefNum, itemData.listNum);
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

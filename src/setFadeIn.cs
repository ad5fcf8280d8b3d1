/*
 * Holds one fade-in step of the code list: the fade time, the shape it targets and its place in
 * the list. getData saves the time as one string, and setDataFromXML reads it back and updates the
 * label. A tap selects the block and opens its settings through the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A set-fade-in step in the code list: the shape fades in from clear over fadeTime seconds.
/// </summary>
public class setFadeIn : MonoBehaviour, IPointerDownHandler
{
    public listController list;

    public codeItemData itemData;
    public float fadeTime = 1;
    public GameObject fadeInGameObject;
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
        // A value that does not parse sets fadeTime to 0, because float.TryParse zeroes its out
        // argument on failure.
        float.TryParse(dataVals[0], out fadeTime);
        displayedVal.text = fadeTime.ToString();
    }
    public void setListAndShapeNumbers(int l, int s)
    {
        objectRefNum = s;
        itemData.shapeNumber = s;
    }
    /// <summary>
    /// Gives 1 string: the fade time.
    /// </summary>
    public List<string> getData()
    {
        List<string> outList = new List<string>();
        // Written in the current culture's number format, the same format that float.TryParse in
        // setDataFromXML reads back.
        outList.Add(fadeTime.ToString());
        return outList;
    }
    public float getFadeTime()
    {
        return fadeTime;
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
        // Clears every other highlight, so only this block is marked, then opens the settings
        // keyed "setFadeIn".
        list.hideAllHighLights();
        highlightEdge.SetActive(true);
        list.showSettings("setFadeIn", transform, objectRefType, objectRefNum, itemData.listNum);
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

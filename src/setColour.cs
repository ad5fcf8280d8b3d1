/*
 * Holds one set-colour step of the code list: its colour type, colour and image path, plus the
 * shape it targets and its place in the list. getData writes the settings as three strings, and
 * setDataFromXML reads the same three back in that order and refreshes the label. A tap highlights
 * the block and asks the list to open its settings with the stored shape reference and list index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A set-colour step in the code list: "fixed" gives the shape colVal; "image" or "imagepath"
/// takes the colour of the picture at imagePath under the shape.
/// </summary>
public class setColour : MonoBehaviour, IPointerDownHandler
{
    public listController list;

    public codeItemData itemData;
    public string type = "fixed";
    public Color colVal = Color.white;
    public string imagePath = "";
    public int selectedImageNum;
    public GameObject colourGameObject;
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
        type = dataVals[0];
        // getData stores the hex code without '#', so the '#' is added back before parsing;
        // "FF0000" becomes "#FF0000", pure red.
        ColorUtility.TryParseHtmlString("#" + dataVals[1], out colVal);
        imagePath = dataVals[2];
        displayedVal.text = ColorUtility.ToHtmlStringRGB(colVal);
        // For the image types the label shows the word image instead of a hex code.
        if (type == "image" || type == "imagepath")
        {
            displayedVal.text = "image";
        }
    }
    public void setListAndShapeNumbers(int l, int s)
    {
        // The block's shape reference and itemData's shape number are both set to s, so they stay
        // equal.
        objectRefNum = s;
        itemData.shapeNumber = s;
    }
    /// <summary>
    /// Gives 3 strings: type, hex RGB without '#', image path.
    /// </summary>
    public List<string> getData()
    {
        List<string> outList = new List<string>();
        outList.Add(type);
        // Only RGB is written, so alpha is not saved; six hex digits read back by setDataFromXML
        // give alpha 1.
        outList.Add(ColorUtility.ToHtmlStringRGB(colVal));
        outList.Add(imagePath);
        return outList;
    }
    public string getColourType()
    {
        return type;
    }
    public Color getColourVal()
    {
        return colVal;
    }
    public string getImagePath()
    {
        return imagePath;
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
        // Every other highlight goes off first, so only this block stays marked.
        list.hideAllHighLights();
        highlightEdge.SetActive(true);
        list.showSettings("setColour", transform, objectRefType, objectRefNum, itemData.listNum);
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

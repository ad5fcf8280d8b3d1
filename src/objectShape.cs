/*
 * Holds a create-shape block's four start settings and, apart from them, the running shape state
 * read and changed through the get, set and incr methods. setData stores the settings and writes
 * them to the block's label, and getData and setDataFromXML carry them as four strings in one
 * order. The numbering methods copy list and shape numbers into the item data and objectRefNum. A
 * pointer press highlights the block and has the list open its settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A create-shape step in the code list: the shape type, start size and start place of a new
/// shape each step, plus that shape's running size, position, rotation, colour and alpha, which
/// the blocks under it change.
/// </summary>
public class objectShape : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// The code list that clears highlights and opens the settings panel for this block.
    /// </summary>
    public listController list;

    /// <summary>
    /// The codeItemData on the same object, holding the list and shape numbers.
    /// </summary>
    public codeItemData itemData;
    public GameObject shapeGameObject;
    public GameObject highlightEdge;
    public DragController dragCont;

    public Text displayedVal;

    public int objectRefNum;
    public int displayIndex;
    public float currentLocalPosX;
    public float currentLocalPosY;

    /// <summary>
    /// Start settings default to shape 1, 100 by 100, placed at random (start type 0).
    /// </summary>
    int shapeType = 1;
    float startSizeW = 100;
    float startSizeH = 100;
    int startType = 0;

    /// <summary>
    /// Running state restored by resetShape: size and place 0, a white colour of type "random", and
    /// fully opaque.
    /// </summary>
    float width = 0;
    float height = 0;
    float posX = 0;
    float posY = 0;
    float rotation = 0;
    Color colour = Color.white;
    string colourType = "random";
    int colourPalNum = 0;
    float trans = 1;

    void Start()
    {
        highlightEdge.SetActive(false);
    }
    /// <summary>
    /// setProperties and setListIndex both put the same number in objectRefNum, listNum and
    /// shapeNumber.
    /// </summary>
    public void setProperties(int count)
    {
        objectRefNum = count;
        itemData.listNum = count;
        itemData.shapeNumber = count;
    }
    public void setListIndex(int num)
    {
        itemData.listNum = num;
        itemData.shapeNumber = num;
        objectRefNum = num;
    }
    public int getListIndex()
    {
        return itemData.listNum;
    }
    /// <summary>
    /// shapeType is 1-based into displayLoop.originalShapes; startType 0 is a random place, 1 to 6
    /// the fixed places of displayLoop's createShape step.
    /// </summary>
    public void setData(int shapeType, float startW, float startH, int startType)
    {
        this.shapeType = shapeType;
        startSizeW = startW;
        startSizeH = startH;
        this.startType = startType;
        // The label is the type, then the size: setData(3, 50, 80, 2) shows "3 50,80", with no
        // start type.
        displayedVal.text = shapeType.ToString() + " " + startSizeW.ToString() + "," + startSizeH.ToString();
    }
    public void setDataFromXML(List<string> dataVals)
    {
        // This needs at least four entries in getData's order; a value that fails to parse becomes
        // 0, which setData then keeps and shows.
        int.TryParse(dataVals[0], out shapeType);
        float.TryParse(dataVals[1], out startSizeW);
        float.TryParse(dataVals[2], out startSizeH);
        int.TryParse(dataVals[3], out startType);
        setData(shapeType, startSizeW, startSizeH, startType);
    }
    public void setListAndShapeNumbers(int l, int s)
    {
        // l is not used, so listNum keeps its value.
        objectRefNum = s;
        itemData.shapeNumber = s;
    }
    /// <summary>
    /// Gives 4 strings: shape type, start width, start height, start type.
    /// </summary>
    public List<string> getData()
    {
        List<string> outList = new List<string>();
        // Values are written with the current culture, which setDataFromXML's parsing also uses.
        outList.Add(shapeType.ToString());
        outList.Add(startSizeW.ToString());
        outList.Add(startSizeH.ToString());
        outList.Add(startType.ToString());
        return outList;
    }
    public int getShapeType()
    {
        return shapeType;
    }
    public int getStartType()
    {
        return startType;
    }
    public float getStartSizeW()
    {
        return startSizeW;
    }
    public float getStartSizeH()
    {
        return startSizeH;
    }
    public float getWidth()
    {
        return width;
    }
    public void setWidth(float w)
    {
        width = w;
    }
    public void incrWidth(float w)
    {
        width += w;
    }
    public float getHeight()
    {
        return height;
    }
    public void setHeight(float h)
    {
        height = h;
    }
    public void incrHeight(float h)
    {
        height += h;
    }
    public float getPosX()
    {
        return posX;
    }
    public void setPosX(float x)
    {
        posX = x;
    }
    public void incrPosX(float x)
    {
        posX += x;
    }
    public float getPosY()
    {
        return posY;
    }
    public void setPosY(float y)
    {
        posY = y;
    }
    public void incrPosY(float y)
    {
        posY += y;
    }
    public float getRotation()
    {
        return rotation;
    }
    public void setRotation(float r)
    {
        rotation = r;
    }
    public void incrRotation(float r)
    {
        rotation += r;
    }
    public Color getColour()
    {
        return colour;
    }
    public void setColour(Color c)
    {
        colour = c;
    }
    public string getColourType()
    {
        return colourType;
    }
    public void setColourType(string t)
    {
        colourType = t;
    }
    public void setColourPalNum(int p)
    {
        colourPalNum = p;
    }
    public float getTrans()
    {
        return trans;
    }
    public void setTrans(float t)
    {
        trans = t;
    }
    public void resetTrans()
    {
        trans = 1;
    }
    public void resetShape()
    {
        // The start settings stay; only the running state resets.
        width = 0;
        height = 0;
        posX = 0;
        posY = 0;
        rotation = 0;
        colour = Color.white;
        colourType = "random";
        colourPalNum = 0;
        trans = 1;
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
        // Other highlights go first so only this block shows as selected; the list then gets the
        // "shape" kind, this transform, the reference number and the list index.
        list.hideAllHighLights();
        highlightEdge.SetActive(true);
        list.showSettings("shape", transform, "shape", objectRefNum, itemData.listNum);
    }
    public void startDrag()
    {
        // DragController then moves the block with the pointer until release and drops it into a
        // row.
        dragCont.dragFromList();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Code-list block for a change-colour step. It holds a colour mode, a palette number, a fixed
 * colour and a palette order, converts them to a four-entry string list and back, and keeps its
 * shape reference and list position in codeItemData. A press highlights the block alone and asks
 * the list controller to open the colour settings. getPaletteOrderPos hands out rising palette
 * positions that wrap back to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class changeColour : MonoBehaviour, IPointerDownHandler
{
public listController list;
public codeItemData itemData;
public string codeType="changeColour";
public string type="random";
public string paletteOrder="random";
public int palVal=1;
public int paletteOrderPos=1;
/// <summary>
/// Upper bound used by getPaletteOrderPos; setPaletteLength and setChangeColour replace it.
/// </summary>
int paletteLength=4;
public bool isRandom=true;
public int changeColourVal;
private Transform gameRef;
public GameObject colourGameObject;
public GameObject highlightEdge;
public DragController dragCont;
public Color colVal;
/// <summary>
/// Shape number this block applies to; it is passed to the list's settings window when the block is
/// pressed.
/// </summary>
int objectRefNum;
string objectRefType;	
	// Use this for initialization
	void Start () {
        highlightEdge.SetActive(false);
	}
	
    public void setProperties(string type, int val,int count){
      itemData.listNum=count;
      objectRefNum=val;
      objectRefType=type;
      }

    public int getShapeRefNum(){
        return objectRefNum;
    }

    public void setShapeRefNum(int sn){
      objectRefNum=sn;
      }
    
    /// <summary>
    /// Leaves isRandom and paletteLength as they are; setChangeColour is the setter that also sets
    /// those.
    /// </summary>
    public void setData(string t,Color c,int p=0,string pord="random"){
	type=t;
	palVal=p;
	colVal=c;
	paletteOrder=pord;
    }
    
    /// <summary>
    /// Entries follow getData's order: mode, palette number, hex RGB without '#', palette order. A
    /// palette number that can't be parsed becomes 0, and the list must hold at least four entries.
    /// </summary>
    public void setDataFromXML(List<string> dataVals){
		//change colour
		type=dataVals[0];//col
 		int.TryParse(dataVals[1],out palVal);//as in pal
		ColorUtility.TryParseHtmlString("#"+ dataVals[2], out colVal);
		paletteOrder=dataVals[3];
    }
    
    public void setPaletteLength(int len){
		paletteLength=len;
    }
    public void setListIndex(int num){
        itemData.listNum=num;
    }
    public int getListIndex(){
        return itemData.listNum;
    }
    public void setListAndShapeNumbers(int l, int s){
        objectRefNum=s;
        itemData.shapeNumber=s;
    }
    /// <summary>
    /// For example, the default mode with palette 1, a red colour and random order gives random, 1,
    /// FF0000, random. ToHtmlStringRGB drops alpha and the '#', which setDataFromXML adds back.
    /// </summary>
    public List<string> getData(){
		List<string> outData=new List<string>();
		outData.Add(type);
		outData.Add(""+palVal);
		outData.Add(ColorUtility.ToHtmlStringRGB(colVal));
		outData.Add(paletteOrder);
		return outData;
	}
	

	public void setChangeColour(string t,Color c,int p,bool r,string pord,int palLen){
		type=t;
		palVal=p;
		colVal=c;
		isRandom=r;
		paletteOrder=pord;
		paletteLength=palLen;
	}
	
	public string getColourType(){return type;}//random or pal or fade or rand or randsave
	public string getPaletteOrderType(){return paletteOrder;}//random or pal
	
	/// <summary>
	/// Returns the current position and then advances it, wrapping to 1 once it passes
	/// paletteLength - 1. With the default length 4 the results run 1, 2, 3, 1, 2, and with length
	/// 2 it returns 1 every time.
	/// </summary>
	public int getPaletteOrderPos(){
		//for palette as in put colour#pal2 at index4 this is 2 as in index 1-4 as its its 1st time used
		int outPos=paletteOrderPos;
		paletteOrderPos++;
		if(paletteOrderPos>paletteLength-1){
			paletteOrderPos=1;
		}
		return outPos;
	}
	
	public Color getColourVal(){return colVal;}//only for rand save
	public int getPaletteVal(){return palVal;}//only for as in pal
	public bool getPaletteOrder(){return isRandom;}
    
    public void highlightOff(){
        highlightEdge.SetActive(false);
    }
    
    /// <summary>
    /// Clears every block's highlight before lighting this one, then passes the colour window this
    /// block's reference type, shape number and list index.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData){
            list.hideAllHighLights();
            highlightEdge.SetActive(true);
            gameRef= GetComponent<Transform>();
            list.showSettings("colour",gameRef,objectRefType,objectRefNum,itemData.listNum);
    }
    public void startDrag(){
        dragCont.dragFromList();
    }

	// Update is called once per frame
	void Update () {
	
	}
}

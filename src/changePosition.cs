/*
 * Code-list block for a change-position step. It holds horizontal and vertical offsets and a tile
 * mode, and converts them to a three-entry string list and back. Its label shows the offsets, rnd
 * for the -999 marker or tile for horizontal tiling. Its shape reference and list position live in
 * codeItemData, and a press highlights it and opens the position settings through the list
 * controller.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class changePosition : MonoBehaviour, IPointerDownHandler
{
public listController list;
public codeItemData itemData;
public string codeType="changePosition";
/// <summary>
/// The value horiz makes the label read tile instead of the offsets.
/// </summary>
string tile="none";
public float changePosHoriz=0.0f;
public float changePosVert=0.0f;
private Transform gameRef;
public Text displayedVal;
public GameObject positionGameObject;
public GameObject highlightEdge;
public DragController dragCont;
int objectRefNum;
string objectRefType;
	// Use this for initialization
	void Start () {
        highlightEdge.SetActive(false);
	}
	
	    public int getShapeRefNum(){
        return objectRefNum;
    }

    public void setShapeRefNum(int sn){
      objectRefNum=sn;
      }
    public void setListIndex(int num){
        itemData.listNum=num;
    }
    public int getListIndex(){
        return itemData.listNum;
    }
    public void setProperties(string type, int val,int count){
      objectRefNum=val;
      objectRefType=type;
      itemData.listNum=count;
      }
      
    public void setListAndShapeNumbers(int l, int s){
        objectRefNum=s;
        itemData.shapeNumber=s;
    }
    
    public void setData(float h,float v,string t){
	setChangePosition(h,v,t);
    }
    
    /// <summary>
    /// Entries are the horizontal offset, the vertical offset and the tile mode, in that order; an
    /// offset that can't be parsed becomes 0 before the label is redrawn.
    /// </summary>
    public void setDataFromXML(List<string> dataVals){
	//change posn
        float.TryParse(dataVals[0],out changePosHoriz);
	float.TryParse(dataVals[1],out changePosVert);
	tile=dataVals[2];
	
	setChangePosition(changePosHoriz,changePosVert,tile);
    }
    
    
    /// <summary>
    /// The offsets are written with default float formatting, which setDataFromXML reads back with
    /// float.TryParse. For example, 1.5, -999 and none give 1.5, -999, none.
    /// </summary>
    public List<string> getData(){
		List<string> outData=new List<string>();
		outData.Add(""+changePosHoriz);
		outData.Add(""+changePosVert);
		outData.Add(tile);
		return outData;
	}
	public string getTile(){return tile;}
    public float getPosX(){
        return changePosHoriz;
    }
    public float getPosY(){
        return changePosVert;
    }

	/// <summary>
	/// -999 in either axis is shown as rnd. For example, h 2 and v -999 display 2,rnd, and a tile
	/// value of horiz replaces the whole label with tile.
	/// </summary>
	public void setChangePosition(float h,float v,string t){
	changePosHoriz=h;
	changePosVert=v;
	tile=t;
	string dh=h.ToString();
	if(h==-999){dh="rnd";}
	string dv=v.ToString();
	if(v==-999){dv="rnd";}
      displayedVal.text=dh+","+dv;
      if(tile=="horiz"){//only used for static shapes
          displayedVal.text="tile";
      }
	}
    
    public void highlightOff(){
        highlightEdge.SetActive(false);
    }
    
    public void OnPointerDown(PointerEventData eventData){
            list.hideAllHighLights();
            highlightEdge.SetActive(true);
            gameRef= GetComponent<Transform>();
            list.showSettings("position",gameRef,objectRefType,objectRefNum,itemData.listNum);
    }
    public void startDrag(){
        dragCont.dragFromList();
    }
	// Update is called once per frame
	void Update () {
	
	}
	
}

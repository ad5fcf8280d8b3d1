/*
 * Code-list block for a change-rotation step. It holds either a fixed angle or a random mode with
 * its list of candidate values. getRotation picks a new angle on each call for the range and data
 * modes and stores it. It converts its state to a string list and back, and a press highlights the
 * block and opens the rotation settings through the list controller.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class changeRotation : MonoBehaviour, IPointerDownHandler
{
public listController list;
public codeItemData itemData;
public string codeType="changeRotation";
private string randomType="none";
public float changeRotVal;
private Transform gameRef;
public Text displayedRotVal;
public GameObject rotationGameObject;
public GameObject highlightEdge;
public DragController dragCont;
int objectRefNum;
string objectRefType;

	/// <summary>
	/// Null until resetRandomValsList or setRotationValues creates it; setDataFromXML, getData and
	/// getRotation all need it to exist.
	/// </summary>
	private List<float> randomValues;
	// Use this for initialization
	void Start () {
        highlightEdge.SetActive(false);
	}
	
	public void resetRandomValsList(){
		randomValues=new List<float>();
	}
	
	
    
    public void setProperties(string type, int val,int count){
      itemData.listNum=count;
      objectRefNum=val;
      objectRefType=type;
      }
    
    public void setData(float rot,string rt="none"){
	setRotation(rot,rt);
    }
    
    public void setListIndex(int num){
        itemData.listNum=num;
    }
    public int getListIndex(){
        return itemData.listNum;
    }
    
    /// <summary>
    /// Entry 0 is the angle and entry 1 the random mode; every later entry is appended as a
    /// candidate value, so the list should be reset first to avoid keeping old values.
    /// </summary>
    public void setDataFromXML(List<string> dataVals){
	//change rotation
	float.TryParse(dataVals[0],out changeRotVal);
	randomType=dataVals[1];
	setRotation(changeRotVal,randomType);
	for(int i=2;i<dataVals.Count;i++){
	    float outData=0;
	    float.TryParse(dataVals[i],out outData);
	    randomValues.Add(outData);
	}
    }
    
    public void setListAndShapeNumbers(int l, int s){
        objectRefNum=s;
        itemData.shapeNumber=s;
    }
    
    
    public List<string> getData(){
	//save version of get data
		List<string> outData=new List<string>();
		outData.Add(""+changeRotVal);
		outData.Add(randomType);
		for(int i=0;i<randomValues.Count;i++){
			outData.Add(""+randomValues[i]);
		}
		return outData;
	}
	
	/// <summary>
	/// Range mode picks a float between the first two values, so it needs at least two. Data mode
	/// picks one of the stored values at random; for 0, 90 and 180 the index r is 0, 1 or 2. Any
	/// other mode returns the stored angle unchanged.
	/// </summary>
	public float getRotation(){
		if(randomType=="range"){
			// The pick is written back to changeRotVal, so getChangeRotationVal and getData report
			// the last value chosen.
			changeRotVal=Random.Range(randomValues[0],randomValues[1]);
		}
		if(randomType=="data"&&randomValues.Count>0){
			int r=Random.Range(0,randomValues.Count);
			changeRotVal=randomValues[r];
		}
		return changeRotVal;
	}
	
	public float getChangeRotationVal(){return changeRotVal;}
	public string getRandomType(){return randomType;}
	public List<float> getRandomValues(){return randomValues;}
	public int getShapeRefNum(){
        return objectRefNum;
    }

    public void setShapeRefNum(int sn){
      objectRefNum=sn;
      }
      /// <summary>
      /// Builds a new list, so the caller's list is not shared and earlier values are dropped.
      /// </summary>
      public void setRotationValues(List<float> val){
		  randomValues=new List<float>();
		  for(int i=0;i<val.Count;i++){
			  randomValues.Add(val[i]);
			  Debug.Log("rnd val"+val[i]);
		  }
		  
	  }
	/// <summary>
	/// Any mode other than none shows rnd, because the shown angle would only be a placeholder
	/// until getRotation picks one.
	/// </summary>
	public void setRotation(float rot,string rt){
		randomType=rt;
		changeRotVal=rot;
		displayedRotVal.text=rot.ToString();
		if(randomType!="none"){
		displayedRotVal.text="rnd";
		}
	}
	
	public void highlightOff(){
        highlightEdge.SetActive(false);
    }
    
    public void OnPointerDown(PointerEventData eventData){
            list.hideAllHighLights();
            highlightEdge.SetActive(true);
            gameRef= GetComponent<Transform>();
            list.showSettings("rotation",gameRef,objectRefType,objectRefNum,itemData.listNum);
    }
    public void startDrag(){
        dragCont.dragFromList();
    }
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Handles the settings panel's drawing options. It puts a background sprite on the back object and
 * reads the speed and tile toggle groups. It passes the resulting values to the display loop and
 * flips whether new shapes are placed under existing ones. Changing the background also asks
 * UIController to close settings, show the side menu and drop any baked image. Start applies
 * background 0 and opens the panel on the background tab.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class backgroundController : MonoBehaviour {
	public GameObject back;
	public bool isMouseDown;
	public UIController uicont;
	public int currentBackgroundNum;
	public GameObject button1, button2;
	public GameObject backgroundSelector, generalSelector;
    public displayLoop mainLoop;
    public ToggleGroup tgroup,tilegroup;
    public GameObject speed1Toggle;
    public GameObject speed2Toggle;
    public GameObject speed3Toggle;
    public GameObject tile1Toggle;
    public GameObject tile2Toggle;
    public int tileMethodNum=1;
    bool putUnderShapes;
	public Sprite[] images;
	// Use this for initialization
	void Start () {
		setBackgroundColour(0);
		
        button1.SetActive(false);
		
		putUnderShapes=false;
		generalSelector.SetActive(false);
		
	}
    
    /// <summary>
    /// Maps the active toggle's name to a speed: speed2 gives 2, speed3 gives 3, speed4 gives 0,
    /// and any other name gives 1. The group needs an active toggle, because its GameObject is read
    /// without a null check.
    /// </summary>
    public void setDrawSpeed(){
        Toggle toggle =  tgroup.ActiveToggles().FirstOrDefault();
        int speedVal=1;
        if(toggle.gameObject.name=="speed2"){
            speedVal=2;
        }else if(toggle.gameObject.name=="speed3"){
            speedVal=3;
        }else if(toggle.gameObject.name=="speed4"){
            speedVal=0;//speed 0 targeted only gets set to sleep when finished
        }
        mainLoop.setDrawSpeed(speedVal);
    }
    
    /// <summary>
    /// A tile2 toggle sets method 2 and passes false. Anything else, including no active toggle at
    /// all, falls back to method 1 and passes true.
    /// </summary>
    public void setTileMethod(){
        Toggle toggle =  tilegroup.ActiveToggles().FirstOrDefault();
        bool tm=true;
		tileMethodNum=1;
        if(toggle&&toggle.gameObject.name=="tile2"){//for some reason it fires method twice, even though you dont click it?
            tileMethodNum=2;
            tm=false;
        }
        mainLoop.setTileMethod(tm);
    }
	
	/// <summary>
	/// Only 2 passes false to the loop, and only 1 switches on the first toggle. So a value of 3
	/// stores 3, passes true and still switches on the tile2 toggle.
	/// </summary>
	public void setTileMethodNum(int tnum){
		//called from sample startup scripts
		//update toggle and update 
		Debug.Log("setting tile method num:"+tnum);
		bool tm=true;
		tileMethodNum=tnum;
        if(tnum==2){
            tm=false;
        }
		if(tnum==1){
			tile1Toggle.GetComponent<Toggle>().isOn=true;
		}else{
			tile2Toggle.GetComponent<Toggle>().isOn=true;
		}
        mainLoop.setTileMethod(tm);
    }
	
	/// <summary>
	/// colNum must be a valid index into images. The number is stored before the sprite is swapped,
	/// so currentBackgroundNum follows the last request.
	/// </summary>
	public void setBackgroundColour(int colNum) {
		currentBackgroundNum=colNum;
		Sprite toImage = images[colNum];
    	back.GetComponent<SpriteRenderer> ().sprite = toImage;
		uicont.hideSettings();
		uicont.showSideMenu();
		uicont.clearBakedImage();
		
	} 
	
  public void hideBackground(){
	  back.SetActive(false);
  }
  public void showBackground(){
	  back.SetActive(true);
  }
  
  /// <summary>
  /// Flips the local flag and copies it to the loop's placeShapesUnder; Start sets the flag to
  /// false, matching the first press turning it on.
  /// </summary>
  public void addShapesUnderShapes(){
		if(!putUnderShapes){
			putUnderShapes=true;
			mainLoop.placeShapesUnder=true;
		}else{
			putUnderShapes=false;
			mainLoop.placeShapesUnder=false;
		}
	}
  
  
  /// <summary>
  /// Each tab shows the button for the other tab and hides its own.
  /// </summary>
  public void showBackgroundSettings(){
	  button1.SetActive(false);
	  button2.SetActive(true);
	  backgroundSelector.SetActive(true);
	  generalSelector.SetActive(false);
  }
  public void showGeneralSettings(){
	  button2.SetActive(false);
	  button1.SetActive(true);
	  backgroundSelector.SetActive(false);
	  generalSelector.SetActive(true);
  }
  
	// Update is called once per frame
	void Update () {
	
	}
}

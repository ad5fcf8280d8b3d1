/*
 * Runs the app's screen-level UI: it opens and closes the message boxes, help screens and menus,
 * and passes button presses on to the code list, the plan list and the display loop. Start hides
 * every popup and loads the sample picked by the stored template number. It then sets which side
 * items show for starter mode and starts the loop. Screenshots hide the UI, capture at the end of
 * the frame and then restore the panels from flags saved when they were hidden. bakeImage renders
 * cam2 off-screen and shows the result on camSR as a sprite sized to the main camera's view
 * height.
 */
using System.Collections;
using UnityEngine;
using NativeGalleryNamespace;
using System;
using System.IO;

public class UIController : MonoBehaviour {

/// <summary>
/// Hides the close button in Start and makes screenshots go to the gallery instead of a file.
/// </summary>
public bool isIOS;
public Camera cam2;
public SpriteRenderer camSR;
public mainController mc;
bool settingsOn;
public GameObject settingsMsgBox;
public displayLoop gameLoop;
public GameObject sideMenu;
public GameObject topMenu;
public GameObject codeListDisplay;
public GameObject resetMessageBox;
public GameObject deleteShapeMessageBox;
public GameObject quitMessageBox;
public GameObject screenshotMessageBox;
public GameObject samplesMessageBox;
public GameObject welcome;
public GameObject helpMessageBox;
public GameObject posMarkerTL;
public GameObject posMarkerBR;
public GameObject helpScreen1, helpScreen2, helpScreen3, helpScreen4;
public GameObject saveArtName;
public GameObject closeButton;
public GameObject closingAppMsg;
public listController codeList;
public planListController planList;
public GameObject filmFestivalMsg;
public filmFestivalSettings filmFestSettings;
/// <summary>
/// Texture made by RTImage for bakeImage; clearBakedImage destroys it before each sample or
/// background change.
/// </summary>
Texture2D tempscreen;
/// <summary>
/// Set by both pause buttons and cleared by play and stop; restoreUI reads it so that a screenshot
/// taken while paused doesn't reopen the editing panels.
/// </summary>
bool isPaused;
/// <summary>
/// Side menu visibility recorded by hideUI just before a capture, so restoreUI can put the UI back
/// as it was.
/// </summary>
bool panelsShown;
int changeCount=-1;
/// <summary>
/// Picks the help screen showHelp opens; any value other than 1 to 3 shows screen 4, so
/// showSample5's value 5 lands on screen 4.
/// </summary>
int currentHelpNumber=1;
bool helpVisible=false;
/// <summary>
/// Start indexes element 3 directly, so the array needs at least four entries and a non-null fourth
/// one. That item stays hidden in every mode.
/// </summary>
public GameObject[] sideItemsToHide;
public GameObject addMoreItemsButton;
public Animator whiteBox;
	// Use this for initialization
	void Start () {
	settingsMsgBox.SetActive(false);
	resetMessageBox.SetActive(false);
	deleteShapeMessageBox.SetActive(false);
	screenshotMessageBox.SetActive(false);
	samplesMessageBox.SetActive(false);
	helpMessageBox.SetActive(false);
	quitMessageBox.SetActive(false);
	filmFestivalMsg.SetActive(false);
	closingAppMsg.SetActive(false);
    planList.hide();
    if(isIOS){
        closeButton.SetActive(false);
    }
	welcome.SetActive(false);
	
	//check if templates are selected
	bool isStarterMode=gameStatsController.Instance.starterMode;
	int templateNum=gameStatsController.Instance.templateNum;
	// Template 2 loads sample 2 and template 3 loads sample 3. Every other value, such as 0, 1 or
	// 4, loads sample 1, and each sample also opens its matching help screen.
	if(templateNum==2){
		showSample2();
	}else if(templateNum==3){
		showSample3();
	}else{//0 or 1 - start mode or is in 1st version
		showSample1();
	}
    
    
    
	
	// Every side item is shown first so that starter mode can then hide them all in one pass.
	for(int i=0;i<sideItemsToHide.Length;i++){
		if(sideItemsToHide[i]!=null){
			sideItemsToHide[i].SetActive(true);
		}
	}
    
	addMoreItemsButton.SetActive(false);
	if(isStarterMode){
		setOptionsToStarterMode();
        
	}
    
    
    // Item 3 is hidden in every mode, and endStarterMode leaves it hidden too.
    sideItemsToHide[3].SetActive(false);
    // The edge is refreshed now, and the sample's coroutine refreshes all rows again once the
    // frame has been laid out.
    codeList.refreshLoopEdge();
	gameLoop.doLoadWait();
	
	}
	
/// <summary>
/// Starter mode swaps the whole side item set, including item 3, for the single add-more button.
/// </summary>
void setOptionsToStarterMode(){
	addMoreItemsButton.SetActive(true);
	for(int i=0;i<sideItemsToHide.Length;i++){
		if(sideItemsToHide[i]!=null){
			sideItemsToHide[i].SetActive(false);
		}
	}
	
	
}
    /// <summary>
    /// Reverses starter mode but skips index 3, so that item keeps the hidden state Start gave it.
    /// </summary>
    public void endStarterMode(){
        addMoreItemsButton.SetActive(false);
        for(int i=0;i<sideItemsToHide.Length;i++){
            if(sideItemsToHide[i]!=null&&i!=3){
                sideItemsToHide[i].SetActive(true);
            }
        }
    }
    public void hidePlanList(){
        planList.hide();
    }
    
    public void showFilmFestivalMsg(){
        filmFestivalMsg.SetActive(true);
    }
    
    public void startFilmFestival(){
        filmFestivalMsg.SetActive(false);
        planList.hide();
        // The wait time and the title setting are read from the film festival panel at the moment
        // the run starts.
        gameLoop.startFilmFestival(filmFestSettings.getWaitTime(),filmFestSettings.getShowTitles());
    }
    
    /// <summary>
    /// Also closes the pause menu that pauseButtonFilmFestival opened on the same panel.
    /// </summary>
    public void cancelFilmFestivalMsg(){
        filmFestSettings.hidePauseMenu();
        filmFestivalMsg.SetActive(false);
    }
	
	
    
    /// <summary>
    /// All four screens are switched off first so that only one stays visible; the plan list is
    /// closed so it doesn't overlap the help box.
    /// </summary>
    public void showHelp(){
        planList.hide();
  helpMessageBox.SetActive(true);
  helpVisible=true;
  helpScreen1.SetActive(false);
  helpScreen2.SetActive(false);
  helpScreen3.SetActive(false);
  helpScreen4.SetActive(false);
  if(currentHelpNumber==1){
	  helpScreen1.SetActive(true);
  }else if(currentHelpNumber==2){
	  helpScreen2.SetActive(true);
  }else if(currentHelpNumber==3){
	  helpScreen3.SetActive(true);
  }else{
	  helpScreen4.SetActive(true);
  }
  
  }
  
  public void hideHelp(){
  helpMessageBox.SetActive(false);
  helpVisible=false;
  }
  
  /// <summary>
  /// Toggles on the helpVisible flag, which showHelp and hideHelp keep in step with the box.
  /// </summary>
  public void showHideHelp(){
      if(helpVisible){
          hideHelp();
      }else{
          showHelp();
      }
  }
  
  /// <summary>
  /// Replaces camSR's sprite with a snapshot of cam2. The sprite is built at 100 pixels per unit
  /// with a bottom-left pivot, then scaled and moved to fill the view from the left marker.
  /// </summary>
  public void bakeImage(){
	  tempscreen= RTImage();
	Debug.Log("scale x:"+camSR.sprite.bounds.ToString());
     Sprite spr = Sprite.Create(tempscreen, new Rect(0,0,tempscreen.width,tempscreen.height), new Vector2(0,0),100);
     camSR.sprite = spr; 
	
	 Debug.Log("scale xb:"+camSR.sprite.bounds.ToString());
	 float height = Camera.main.orthographicSize * 2.0f;
	 Debug.Log("screenw/h:"+Screen.width);
	 Debug.Log("tempw/h:"+tempscreen.width);
	 Debug.Log("screenh:"+Screen.height);
	 Debug.Log("temph:"+tempscreen.height);
	 
     // Scale that fits the sprite to the view height. For example, an orthographic size of 5 gives
     // a height of 10 units, and a 1080-pixel-high sprite is 10.8 units tall, so the scale is
     // about 0.926.
     float dimY=height/camSR.sprite.bounds.size.y;
	 Debug.Log("ds"+dimY);
     
	 camSR.transform.localScale = new Vector3(dimY,dimY, 1);
     // With the pivot at the sprite's left edge, setting x to the top-left marker lines the image
     // up with that marker; y and z are kept as they are.
     camSR.transform.position = new Vector3(posMarkerTL.transform.position.x, camSR.transform.position.y,camSR.transform.position.z) ;
  }
  
  public void clearBakedImage(){
	  if(tempscreen!=null){
		  Destroy(tempscreen);
	  }
	  
  }
  
  public void hideSettings(){
	  settingsOn=false;
	  settingsMsgBox.SetActive(false);
  }
  
  private IEnumerator Wait()
    {
        // Keeps the saved-file message up for two seconds, then hides it.
        yield return new WaitForSeconds(2);
        hideScreenshotMessageBox();
    }
    
    void hideScreenshotMessageBox(){
        screenshotMessageBox.SetActive(false);
    }
    
    public void closeApplicationDo(){
		quitMessageBox.SetActive(false);
		closingAppMsg.SetActive(true);
		// In the editor Application.Quit does nothing, so the closing message stays on screen
		// there.
		Application.Quit();
    }
    
    public void closeApplication(){
		quitMessageBox.SetActive(true);
	}
	
	public void closeApplicationCancel(){
		quitMessageBox.SetActive(false);
	}
	
	public void showSamplesMessageBox(){
		// Stopping first brings back the side menu and code list, so a chosen sample can be edited
		// straight away.
		stopButton();
		samplesMessageBox.SetActive(true);
		hideHelp();
	}
	
	public void hideSamples(){
		welcome.SetActive(false);
		samplesMessageBox.SetActive(false);
	}
    /// <summary>
    /// Waits until the end of the frame so the list built by the sample, or left by a delete, has
    /// been laid out before the loop edge and the blocks' shape numbers are refreshed.
    /// </summary>
    IEnumerator refreshLoopAfterFrame(){
        yield return new WaitForEndOfFrame();
        codeList.refreshLoopEdgeAllRows();
        codeList.refreshListIndexes();
    }
	public void showSample1(){
		// The code is reset before the sample is built, so the sample replaces the current blocks
		// rather than being added to them.
		codeList.resetCode();
		clearBakedImage();
		codeList.buildSampleOne();
        welcome.SetActive(false);
		samplesMessageBox.SetActive(false);
        // The help number is set before showHelp, which reads it to pick the screen for this
        // sample.
        currentHelpNumber=1;
        showHelp();
        StartCoroutine(refreshLoopAfterFrame());
	}
	public void showSample2(){
		codeList.resetCode();
		clearBakedImage();
		codeList.buildSampleTwo();
        welcome.SetActive(false);
		samplesMessageBox.SetActive(false);
        currentHelpNumber=2;
        showHelp();
        StartCoroutine(refreshLoopAfterFrame());
	}
	public void showSample3(){
		codeList.resetCode();
		clearBakedImage();
		codeList.buildSampleThree();
		welcome.SetActive(false);
		samplesMessageBox.SetActive(false);
		currentHelpNumber=3;
        showHelp();
        StartCoroutine(refreshLoopAfterFrame());
	}
	/// <summary>
	/// Unlike samples 1 to 3, this doesn't open help; the new help number only takes effect the
	/// next time help is shown.
	/// </summary>
	public void showSample4(){
		codeList.resetCode();
		clearBakedImage();
		codeList.buildSampleFour();
		welcome.SetActive(false);
		samplesMessageBox.SetActive(false);
		currentHelpNumber=4;
		StartCoroutine(refreshLoopAfterFrame());
	}
	
	/// <summary>
	/// Builds no sample, so this leaves an empty code list after the reset.
	/// </summary>
	public void showSample5(){
		codeList.resetCode();
		clearBakedImage();
		welcome.SetActive(false);
		samplesMessageBox.SetActive(false);
		currentHelpNumber=5;
		StartCoroutine(refreshLoopAfterFrame());
	}
	public void showHideSettings(){
		  if(settingsOn==true){
			  settingsOn=false;
			  settingsMsgBox.SetActive(false);
		  }else{
			  settingsOn=true;
			  settingsMsgBox.SetActive(true);
		  }
	}
  
    public void restoreTopMenu(){topMenu.SetActive(true);}
    
    void hideUI(){
		// The side menu's state is saved before it is hidden, because restoreUI can't tell
		// afterwards whether it was open.
		panelsShown=sideMenu.activeSelf;
		sideMenu.SetActive(false);
		planList.hide();
        codeListDisplay.SetActive(false);
		topMenu.SetActive(false);
    }
    /// <summary>
    /// The side menu and code list only come back when they were shown before the capture and not
    /// paused, so not over a run; the top menu always comes back.
    /// </summary>
    void restoreUI(){
		topMenu.SetActive(true);
		if(!isPaused&&panelsShown){
			sideMenu.SetActive(true);
			codeListDisplay.SetActive(true);
		}
    }
    
    /// <summary>
    /// The UI is hidden in this frame, and the capture waits for the end of the frame, so the saved
    /// image has no menus in it.
    /// </summary>
    public void GenerateImage() {
	  whiteBox.Play("flash");
      hideUI();
      StartCoroutine(SaveCameraImage());
  }

  IEnumerator SaveCameraImage() {
	
      // Reading the screen only gives the finished image after rendering, which is why the wait
      // for the end of the frame comes first.
      yield return new WaitForEndOfFrame();
	  if(isIOS){
		// The screen-sized RGB24 texture holds no alpha channel.
		Texture2D screenShot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
   // Read the screen contents into the texture
    screenShot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
   screenShot.Apply ();
      NativeGallery.SaveImageToGallery(screenShot,"endlessArt","generative art");	  
   Destroy(screenShot);
	  }else{
 // The file goes to the user's Pictures folder, named with the current time to the second so that
 // successive shots don't share a name.
 ScreenCapture.CaptureScreenshot(
            System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures),
        "endlessArt"+System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss")+".png"));
      // The confirmation message only appears on this path; the iOS path shows none.
      screenshotMessageBox.SetActive(true);//show saved message
        StartCoroutine(Wait());//wait for msg to go
	  }
	  
     
      // Runs on both paths once the capture has been issued.
      restoreUI();	
  }
  
  
  /// <summary>
  /// Renders cam2 once into a screen-sized render texture with a 24-bit depth buffer and copies it
  /// into an RGBA32 texture that the caller then owns.
  /// </summary>
  Texture2D RTImage() {
      int screenWidth = Screen.width;
      int screenHeight = Screen.height;
      Rect screenfullRect = new Rect(0, 0,screenWidth, screenHeight );
      
      RenderTexture temp=new RenderTexture(screenWidth, screenHeight, 24);
	  Texture2D tempTex = new Texture2D(screenWidth, screenHeight, TextureFormat.RGBA32, false);
      
      // The Render Texture in RenderTexture.active is the one
      // that will be read by ReadPixels.
      cam2.targetTexture = temp;
      
      cam2.Render();

	 // ReadPixels reads from RenderTexture.active, so this has to be set after the render and
	 // before the read.
	 RenderTexture.active = temp;
      
      // Read the active Render Texture into the new texture.
      
      tempTex.ReadPixels(screenfullRect, 0, 0);
      
      tempTex.Apply();
      
      // The camera target and the active texture are cleared before the render texture is
      // destroyed, so later renders and reads use the screen again.
      cam2.targetTexture = null;
      RenderTexture.active=null;
      
      //free memory
      Destroy(temp);
	  temp=null;
      return tempTex;
    } 
    
    
    public void DontClear(){
	}
    
    public void resetButton(){
		resetMessageBox.SetActive(true);
		hideHelp();

    }
    
    public void saveButton(){
		hideHelp();
		gameLoop.saveCodeData();
    }
    
    /// <summary>
    /// Hiding the plan list also closes its popup; help is closed in either case.
    /// </summary>
    public void sidePanelButton(){
        
		if(planList.isVisible()){
			planList.hide();
			planList.popupHide();
		}else{
			planList.show();
		}
		hideHelp();
		
    }
    
    
    
    public void resetDo(){
		codeList.resetCode();
		resetMessageBox.SetActive(false);
		// After a reset, the next showHelp opens screen 4.
		currentHelpNumber=4;
		
    }
    
    public void resetCancel(){
		resetMessageBox.SetActive(false);
    }
    
    public void deleteShapeButton(){
		deleteShapeMessageBox.SetActive(true);
		hideHelp();
    }
    
    public void deleteShapeDo(){
		codeList.deleteSelectedShape();
		deleteShapeMessageBox.SetActive(false);
		// Deleting a shape changes the list rows, so the loop edges and indexes are refreshed
		// after the next layout.
		StartCoroutine(refreshLoopAfterFrame());
    }
    
    public void deleteShapeCancel(){
	deleteShapeMessageBox.SetActive(false);
    }
    
    /// <summary>
    /// Shapes need confirmation through deleteShapeDo, and their settings windows are closed first;
    /// any other block type is deleted at once.
    /// </summary>
    public void deleteButton(){
        //if its a shape, open message box to ask if user is sure
        if(codeList.getSelectedType()=="shape"){
            
			deleteShapeMessageBox.SetActive(true);
            codeList.hideSettingsWindows();
        }else{
            codeList.deleteSelected();
            
        }
    }
    
    public void hideMenus(){
		sideMenu.SetActive(false);
		codeListDisplay.SetActive(false);
		hideHelp();
		topMenu.SetActive(false);
		
	}
	
	/// <summary>
	/// The menus are left as they are; only the loop and the isPaused flag change.
	/// </summary>
	public void pauseButton(){
		gameLoop.pauseLoop();
		isPaused=true;
		
		
	}
	
	
	
	public void pauseButtonFilmFestival(){
	Debug.Log("here paused");
		showFilmFestivalMsg();
		filmFestSettings.showPauseMenu();
		gameLoop.pauseLoopFilmFestival();
		isPaused=true;
	}

	/// <summary>
	/// Running hides the editing panels, and stopButton brings them back.
	/// </summary>
	public void playButton(){
		isPaused=false;
		gameLoop.playLoop();
		sideMenu.SetActive(false);
		codeListDisplay.SetActive(false);
		hideHelp();
		
	}
	
	public void stopButton(){
		isPaused=false;
		gameLoop.stopLoop();
		sideMenu.SetActive(true);
		codeListDisplay.SetActive(true);
	}
	public void showSideMenu(){
		sideMenu.SetActive(true);
		codeListDisplay.SetActive(true);
	}
    
    public void SolidColor(){
		changeCount=0;
		
    }
    
	
	// Update is called once per frame
	void Update () {
		
	}
}

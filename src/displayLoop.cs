/*
 * Runs the block program built in the code list as a drawing. Each pass walks the list's children
 * in order, creating a shape holder for each createShape block, then moving, sizing, rotating,
 * recolouring or fading the newest holder of the shape that each later block names. Update runs
 * one to three passes a frame while unpaused. Every 3000 passes the drawing is baked into an image
 * and the live shapes are destroyed, unless a fade block has run, and the run stops after the
 * list's loop maximum. Plans are saved to and loaded from XML through the data handler. A
 * slideshow mode loads each listed plan in turn, optionally behind a title card, plays it, holds
 * the result for a set time and moves on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;
using System.Linq;

public class displayLoop : MonoBehaviour
{
    public UIController uicont;
    /// <summary>
    /// Source of the program: its transform's children are the blocks in run order, and its
    /// per-type arrays hold each block's settings, looked up 1-based by shape or list number.
    /// </summary>
    public listController codeList;
    public backgroundController backCont;

    /// <summary>
    /// When set, Update removes shapes instead of drawing them; only FilmFestivalWait clears it
    /// again.
    /// </summary>
    bool doingReverse = false;

    /// <summary>
    /// Shape prefabs indexed by a createShape block's shape type minus one, so type 1 picks the
    /// first entry.
    /// </summary>
    public GameObject[] originalShapes;
    /// <summary>
    /// Top-left and bottom-right corners of the drawing area in world space; every start position,
    /// centre, wrap test and random range is taken from these two.
    /// </summary>
    public GameObject posMarkerTL;
    public GameObject posMarkerBR;
    /// <summary>
    /// Prefab cloned as the container of each drawn shape; the shape itself becomes its child, so
    /// moving, scaling and rotating act on the container while a rotation point offsets the child.
    /// </summary>
    public shapeHolder shapeObjHolder;

    /// <summary>
    /// Depth offset grown by 0.001 per created shape; only reset() zeroes it, so it keeps growing
    /// across bakes and pauses.
    /// </summary>
    float counter;

    /// <summary>
    /// Live shape containers in creation order; an objectShape's displayIndex is its position here,
    /// and both clearShapes and reset replace the list.
    /// </summary>
    List<shapeHolder> shapes;

    public bool placeShapesUnder;

    /// <summary>
    /// Passes drawn since the last reset or stop; the run ends once it is above numberOfLoops, and
    /// reverseUpdate counts it back down.
    /// </summary>
    int loopCounter;
    /// <summary>
    /// Passes since the last bake; drawUpdate bakes when it goes above numberOfLoopsForBaking, and
    /// pausing restarts it at zero.
    /// </summary>
    int loopCounterForBaking;

    /// <summary>
    /// Cleared by any fade block so that periodic bakes stop destroying shapes; reset() sets it
    /// again.
    /// </summary>
    bool doImageBake = true;

    /// <summary>
    /// Whether playLoop wipes the drawing first; pausing and the slideshow clear it so play
    /// continues over what is there, and stopLoop sets it again.
    /// </summary>
    bool resetWhenStart = true;

    public ColourSettingsController colSettingsCont;
    public setColourSettingsController colSetSettingsCont;

    FileDataHandler dataHandler;
    /// <summary>
    /// Starts true, so nothing is drawn until play; drawUpdate does nothing while it is set.
    /// </summary>
    bool paused = true;
    string fileName = "testgenart.xml";

    /// <summary>
    /// Passes per run, replaced from the code list on each play; -1 means no limit, except in the
    /// all-at-once mode, which then uses 400.
    /// </summary>
    int numberOfLoops = 250;
    int numberOfLoopsForBaking = 3000;

    bool filmFestivalPlaying = false;
    /// <summary>
    /// Index into planFileNames of the plan the slideshow is showing.
    /// </summary>
    int filmFestivalPosition;
	/// <summary>
	/// Seconds a finished plan stays on screen before the next one loads.
	/// </summary>
	float filmFestivalPauseTime = 4.0f;
    public planListController planListCont;
    List<string> planFileNames;
    /// <summary>
    /// The hold of a finished plan before the next one; stopping or restarting the slideshow
    /// cancels it.
    /// </summary>
    Coroutine filmFestivalWait;

    /// <summary>
    /// When set, all tiling shapes share one cursor in nextTilePosX/Y, so each tile continues where
    /// the previous shape's tile ended instead of each shape keeping its own.
    /// </summary>
    bool tileTogether = true;

    bool showFilmFestIntro;
    public filmFestivalIntro filmFestIntro;

    /// <summary>
    /// Shared tile cursor in the same units as objectShape positions, where 100 is one world unit;
    /// reset() zeroes it.
    /// </summary>
    float nextTilePosX;
    float nextTilePosY;

    /// <summary>
    /// 0 draws the whole run in one frame after a one-second delay; 1, 2, and 3 or more run that
    /// many passes per frame, capped at three.
    /// </summary>
    int drawSpeed = 1;

    // Start is called before the first frame update
    void Start()
    {

        
        // Plans are read from and written to the app's persistent data folder; the file name is
        // replaced before each load or save.
        dataHandler = new FileDataHandler(Application.persistentDataPath, fileName);
    
        shapes = new List<shapeHolder>();
    }

    /// <summary>
    /// Empties the live drawing but keeps the depth counter, the pass counters and every block's
    /// state, so drawing after a bake or pause continues where it left off; each holder's own reset
    /// runs before its object is destroyed.
    /// </summary>
    void clearShapes()
    {
        Debug.Log("clearShapes");
        Debug.Log("shape count is " + shapes.Count);
        for(int i = 0; i < shapes.Count; i++)
        {
            if(shapes[i] != null) {
                shapes[i].reset();
                Destroy(shapes[i].gameObjectRef);
                shapes[i] = null;
             } 
        }

        shapes = new List<shapeHolder>();

        // Frees assets, such as per-renderer material copies, that the destroyed objects no longer
        // reference.
        Resources.UnloadUnusedAssets();

    }

    /// <summary>
    /// Returns the whole run to its start: it clears the baked image and destroys the shapes,
    /// zeroes depth, the tile cursor and the pass counters, re-enables baking, and resets the
    /// objectShape of each createShape block so sizes, positions and colours start again.
    /// </summary>
    void reset()
    {
        Debug.Log("RESET");
        Debug.Log("shape count is " + shapes.Count);

        uicont.clearBakedImage();

        for (int i = 0; i < shapes.Count; i++)
        {
            if(shapes[i] != null) {
                UnityEngine.Object.Destroy(shapes[i].gameObjectRef);
             }
        }

        counter = 0.0f;
        nextTilePosX = 0.0f;
        nextTilePosY = 0.0f;
        shapes = new List<shapeHolder>();

        codeList.hideHighLight();

        // Only createShape blocks own an objectShape, and their shape numbers are 1-based.
        foreach(Transform child in codeList.transform)
        {
           codeItemData data = child.GetComponent<codeItemData>();

            if(data.codeItemType == "createShape")
            {
                codeList.shapes[data.shapeNumber-1].resetShape();
            }


        }

        loopCounterForBaking = 0;
        loopCounter = 0;
        doImageBake = true;

        Resources.UnloadUnusedAssets();
    }

    public void setDrawSpeed(int d)
    {
        drawSpeed = d;
    }

    public void setTileMethod(bool b)
    {
        tileTogether = b;
    }

    /// <summary>
    /// Starts or resumes drawing; the loop maximum is reread from the list, and the drawing is
    /// wiped first unless a pause or the slideshow cleared resetWhenStart.
    /// </summary>
    public void playLoop()
    {
        numberOfLoops = codeList.getLoopMax();
        codeList.hideHighLight();
        paused = false;
        if (resetWhenStart) {
            reset();
        }

        // At speed 0 the frame loop is kept paused while the coroutine draws every pass at once.
        if (drawSpeed == 0)
        {
            reset();
            uicont.clearBakedImage();
            paused = true;
            StartCoroutine(drawAllShapesWait());
        }


    }

    /// <summary>
    /// Runs after one second, then draws all passes within this single frame and lets stopLoop bake
    /// the result; a limit of -1 (no limit) becomes 400 so this loop has a count.
    /// </summary>
    IEnumerator drawAllShapesWait()
    {

        yield return new WaitForSeconds(1.0f);
        paused = false;
        if(numberOfLoops == -1)
        {
            numberOfLoops = 400;
        }
        for (int g = 0; g < numberOfLoops; g++)
        {
            drawUpdate();
        }
        stopLoop();


    }

    /// <summary>
    /// Toggles pause. Pausing bakes the current drawing into the image, destroys the live shapes
    /// and clears resetWhenStart, so the next play draws over the baked image; unpausing only lets
    /// Update draw again.
    /// </summary>
    public void pauseLoop()
    {
        if (paused)
        {
            paused = false;
        }
        else
        {
            paused = true;

            //and bake it   
            resetWhenStart = false;
            uicont.bakeImage();
            loopCounterForBaking = 0;
            clearShapes();

        }
    }

    /// <summary>
    /// Ends a run. In the slideshow the live shapes stay on screen, and the hold coroutine later
    /// clears them and loads the next plan; otherwise the drawing is baked and the shapes
    /// destroyed.
    /// </summary>
    public void stopLoop()
    {
        paused = true;
        resetWhenStart = true;
        loopCounter = 0;

	    if (filmFestivalPlaying) {
            filmFestivalWait = StartCoroutine(FilmFestivalWait());
		} else {
	        uicont.bakeImage();
	        clearShapes();
        }
	}

    /// <summary>
    /// Removes the shape at loopCounter minus one, using the pass count as an index into shapes;
    /// once the count reaches zero, the slideshow hold starts.
    /// </summary>
    void reverseUpdate()
    {

        //remove the most recently drawn shape
        loopCounter--;
        Debug.Log("loop count" + loopCounter);

        if(shapes[loopCounter] != null) {
            shapes[loopCounter].reset();
            Destroy(shapes[loopCounter].gameObjectRef);
            shapes[loopCounter] = null;
         }

        if (loopCounter <= 0)
        {
            filmFestivalWait = StartCoroutine(FilmFestivalWait());
        }
    }

    // Update is called once per frame
    void Update()
    {
        // drawSpeed 2 adds a second pass and 3 or more a third; in reverse, two shapes are removed
        // per frame.
        if(doingReverse == false)
        {
            drawUpdate();
            if (drawSpeed > 1)
            {
                drawUpdate();
            }

            if (drawSpeed > 2)
            {
                drawUpdate();
            }

		    // A click while a slideshow plan is drawing asks the UI to pause the slideshow.
		    if (filmFestivalPlaying) {
		        if(Input.GetMouseButtonDown(0)) {
					Debug.Log("ppppppauyse");
		            uicont.pauseButtonFilmFestival();
		        }
		    }
        }
        else
        {
            reverseUpdate();
            reverseUpdate();
        }



    }

    /// <summary>
    /// Begins the slideshow at the first listed plan. waitTime is the hold after each plan and si
    /// decides whether each plan opens with a title card, whose end starts play through
    /// endFilmFestivalIntroAnim.
    /// </summary>
    public void startFilmFestival(float waitTime, bool si)
    {
		filmFestivalPauseTime = waitTime;
        showFilmFestIntro = si;
        filmFestivalPlaying = true;
        filmFestivalPosition = 0;

        planFileNames = planListCont.getPlanListFileNames();

        // Reset before the load, as the old blocks stay children until the frame ends; for the
        // same reason play without a title card waits a frame.
        reset();
        // Keeps the following play from resetting the run again.
        resetWhenStart = false;
        loadPlan(planFileNames[filmFestivalPosition]);
        codeList.hideHighLight();
        uicont.hideMenus();

        if (showFilmFestIntro)
        {
            filmFestIntro.setTitle(codeList.getArtTitle(), codeList.getArtAuthor());
            filmFestIntro.playAnimation(); //then play button
        }
        else
        {
            StartCoroutine(playNextFrame());
        }



    }

    IEnumerator playNextFrame()
    {
        yield return null;
        uicont.playButton();
    }

    /// <summary>
    /// Slideshow form of pausing: it always pauses, bakes and clears, with no toggle;
    /// resumePlayingFilmFestival starts drawing again through the play button.
    /// </summary>
    public void pauseLoopFilmFestival()
    {
        //and bake it
        paused = true;
        resetWhenStart = false;
        uicont.bakeImage();
        loopCounterForBaking = 0;
        clearShapes();
    }

    public void resumePlayingFilmFestival()
    {
        uicont.playButton();
        uicont.cancelFilmFestivalMsg();
    }

    /// <summary>
    /// Leaves slideshow mode: cancels any pending hold, stops drawing, brings back the menus and
    /// resets the run; it is also called once the last plan has been shown.
    /// </summary>
    public void stopPlayingFilmFestival()
    {
        stopFilmFestivalWait();
        filmFestivalPlaying = false;
        uicont.stopButton();
        uicont.restoreTopMenu();
        uicont.cancelFilmFestivalMsg();

        reset();

    }

    /// <summary>
    /// Starts the slideshow over from the first plan with the same hold time and title setting.
    /// </summary>
    public void restartPlayingFilmFestival()
    {
        stopFilmFestivalWait();
        clearShapes();
        uicont.cancelFilmFestivalMsg();
        startFilmFestival(filmFestivalPauseTime, showFilmFestIntro);

        
    }

    void stopFilmFestivalWait()
    {
        if (filmFestivalWait != null)
        {
            StopCoroutine(filmFestivalWait);
        }
    }

    public void endFilmFestivalIntroAnim()
    {
        // A title card that ends after the slideshow was stopped starts nothing.
        if (filmFestivalPlaying)
        {
            uicont.playButton();
        }
    }

    //seperate func bec slowdown increases waitforSeounds length
    IEnumerator FilmFestivalWait()
    {
        yield return new WaitForSeconds(filmFestivalPauseTime);
        // Reverse playback ends here, as its last shape has been removed.
        doingReverse = false;
        clearShapes();
        nextFilmFestival();
    }

    void reversePlayback()
    {
        doingReverse = true;
    }

    /// <summary>
    /// Advances to the next listed plan and sets it up the way startFilmFestival does, but without
    /// a title card it plays in the same frame; past the last plan the slideshow ends.
    /// </summary>
    public void nextFilmFestival()
    {
        Debug.Log("next film fest");
        filmFestivalPosition++;

        if(filmFestivalPosition < planFileNames.Count) {
            reset();
            resetWhenStart = false;
            loadPlan(planFileNames[filmFestivalPosition]);
            codeList.hideHighLight();
            uicont.hideMenus();

            if (showFilmFestIntro)
            {
                filmFestIntro.setTitle(codeList.getArtTitle(), codeList.getArtAuthor());
                filmFestIntro.playAnimation(); //then play button
            }
            else
            {
                uicont.playButton();
            }
        }
        else
        {
            //go back to plan mode
            stopPlayingFilmFestival();


        }

        
    }


    /// <summary>
    /// Refreshes the loop edges of all rows a tenth of a second later, after the immediate
    /// refreshLoopEdge in loadPlan.
    /// </summary>
    IEnumerator loadPlanWait()
    {

        yield return new WaitForSeconds(0.1f);
        codeList.refreshLoopEdgeAllRows();


    }

    /// <summary>
    /// Reads planName.xml from the data folder, rebuilds the code list from it, and refreshes its
    /// loop edges now and again after a short delay.
    /// </summary>
    public void loadPlan(string planName)
    {
        uicont.hidePlanList();
        Debug.Log("load plan " + planName);

        dataHandler.dataFileName = planName + ".xml";
        codeList.buildLoadedPlan(dataHandler.Load());

        codeList.refreshLoopEdge();


        StartCoroutine(loadPlanWait());
    }

    public void doLoadWait()
    {
        StartCoroutine(loadPlanWait());
    }

    /// <summary>
    /// Only shows the name prompt; the file itself is written by saveCodeDataDo.
    /// </summary>
    public void saveCodeData()
    {
        uicont.saveArtName.SetActive(true);
    }

    /// <summary>
    /// Writes the program as XML to artName.xml: one art element holds the title, artist,
    /// background and tile method, followed by one code element per block in list order. Each code
    /// element has the block's type, shape and list numbers and the loop maximum, plus a Data child
    /// whose attributes d0, d1 and so on hold the block's settings strings in order. Indexes are
    /// refreshed first because listNum is used to find each block's settings.
    /// </summary>
    public void saveCodeDataDo(string artName, string artistName)
    {

        codeList.refreshListIndexes();

        //assemble
        XmlDocument xmlDoc = new XmlDocument();
        //create 'art' element -- eg first node
        XmlElement elem = (XmlElement)xmlDoc.AppendChild(xmlDoc.CreateElement("art"));
        elem.SetAttribute("title", artName);
        elem.SetAttribute("artist", artistName);
        elem.SetAttribute("backNum", backCont.currentBackgroundNum.ToString());
        elem.SetAttribute("tileMethod", backCont.tileMethodNum.ToString());


        //go through codeDataHolder children and add to xml
        foreach (Transform child in codeList.transform)
        {


            codeItemData data = child.GetComponent<codeItemData>();
            Debug.Log("codeItemData:" + data.codeItemType);

            XmlElement childElement = (XmlElement)elem.AppendChild(xmlDoc.CreateElement("code"));
            childElement.SetAttribute("type", data.codeItemType);
            childElement.SetAttribute("shapeNum", data.shapeNumber.ToString());
            childElement.SetAttribute("listNum", data.listNum.ToString());
            // Every block repeats the same list-wide loop maximum.
            childElement.SetAttribute("numLoops", codeList.getLoopMax().ToString());

            // Settings of createShape blocks are found by shape number and those of every other
            // type by list number, both 1-based; a block type not listed here gets no Data child.
            if (data.codeItemType == "createShape")
            {
                objectShape os = codeList.shapes[data.shapeNumber - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = os.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);

            }

            if (data.codeItemType == "changeRotation")
            {
                changeRotation cr = codeList.cRotation[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cr.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }

            if (data.codeItemType == "changeColour")
            {
                changeColour cc = codeList.cColour[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }

            if (data.codeItemType == "setColour")
            {
                setColour cc = codeList.sColour[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }

            if (data.codeItemType == "setPosition")
            {
                setPosition cc = codeList.sPosition[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }

            if (data.codeItemType == "setTrans")
            {
                setTransparency cc = codeList.sTrans[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }

            if (data.codeItemType == "setRotationPoint")
            {
                setRotation cc = codeList.sRotationPt[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }


            if (data.codeItemType == "changeSize")
            {
                changeSize cc = codeList.cSize[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }

            if (data.codeItemType == "changePosition")
            {
                changePosition cc = codeList.cPosition[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }

            if (data.codeItemType == "setFadeIn")
            {
                setFadeIn cc = codeList.sFadeIn[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }

            if (data.codeItemType == "setFadeOut")
            {
                setFadeOut cc = codeList.sFadeOut[data.listNum - 1];
                XmlElement dataElement = xmlDoc.CreateElement("Data");
                List<string> dataString = cc.getData();
                for (int g = 0; g < dataString.Count; g++)
                {
                    dataElement.SetAttribute("d" + g.ToString(), dataString[g]);
                }

                childElement.AppendChild(dataElement);
            }



        }



        string saveString = xmlDoc.OuterXml;

        // The title doubles as the file name, so saving under an existing title writes to the same
        // file name.
        dataHandler.dataFileName = artName + ".xml";
        dataHandler.Save(saveString);



        Debug.Log(xmlDoc.OuterXml);
    }

    /// <summary>
    /// Runs one pass of the program when not paused: it counts the pass, bakes and clears when due
    /// if no fade block has run, applies each block in list order, and stops the run once the count
    /// exceeds numberOfLoops. For example, with a limit of 250 the 251st pass still draws and then
    /// stops. Blocks reach their shape's newest holder through displayIndex, so a block placed
    /// before its shape's createShape acts on the previous pass's holder.
    /// </summary>
    void drawUpdate()
    {

        if(paused == false)
        {

            loopCounter++;
            loopCounterForBaking++;

            //bake image if it's drawn the requisite number of times
            //and clear it
            if(loopCounterForBaking > numberOfLoopsForBaking)
            {
                loopCounterForBaking = 0;
                if(doImageBake)
                {
                    uicont.bakeImage();
                    clearShapes();
                }

            }

            foreach (Transform child in codeList.transform)
            {


                codeItemData data = child.GetComponent<codeItemData>();

                // A new holder is created on every pass, so a shape drawn for 250 passes leaves
                // 250 copies on screen until a bake or clear.
                if (data.codeItemType == "createShape")
                {
                    objectShape os = codeList.shapes[data.shapeNumber - 1];
                   




                    //instrantiate object containtr
                    shapeHolder tempShapeObj = Instantiate(shapeObjHolder);
                    // Recorded before the Add, so it equals the new holder's index in shapes.
                    os.displayIndex = shapes.Count;
                    //instantiate shape
                    GameObject newshape = Instantiate(originalShapes[os.getShapeType() - 1]);

                    shapes.Add(tempShapeObj);

                    //make it child of shape containr
                    newshape.transform.SetParent(tempShapeObj.transform);
                    tempShapeObj.shape = newshape;


                    // The child starts at the holder's origin and keeps its prefab depth.
                    newshape.transform.position = new Vector3(0f, 0f, newshape.transform.position.z);
                    //set position
                    int startpos = os.getStartType();
                    counter += 0.001f;
                    float posZ = -1.0f;
                    // Depth moves by 0.001 per shape, placing new shapes behind or in front of
                    // earlier ones, clamped to -3.5..1.95; after about 2500 shapes in front or 2950
                    // behind, new shapes share the clamped depth.
                    if(placeShapesUnder)
                    {
                        posZ = -1.0f + counter;
                    }
                    else
                    {
                        posZ = -1.0f - counter;
                    }

                    if(posZ < -3.5f)
                    {
                        posZ = -3.5f;
                    }
                    if(posZ > 1.95f)
                    {
                        posZ = 1.95f;
                    }

                    float middleX = (posMarkerTL.transform.position.x + ((posMarkerBR.transform.position.x - posMarkerTL.transform.position.x) / 2.0f));
                    float middleY = (posMarkerTL.transform.position.y + ((posMarkerBR.transform.position.y - posMarkerTL.transform.position.y) / 2.0f));
                    // Start types: 1 is the centre of the markers, 2 the top-left inset by the
                    // start size, 3 the left edge at mid height, 4 bottom-left, 5 bottom centre, 6
                    // bottom-right, and anything else a random point between the markers. For
                    // markers at x -5 and 5, the centre is -5 + 10 / 2 = 0.
                    if (startpos == 1) //MIDDLE
                {
                        tempShapeObj.transform.position = new Vector3(middleX, middleY, posZ); //middle of screen
                }
                else if (startpos == 2)
                {
                        Debug.Log("x:" + posMarkerTL.transform.localPosition.x);
                        Debug.Log("y:" + posMarkerTL.transform.localPosition.y);

                        //set shape position relative to tl markers position
                        tempShapeObj.transform.position = new Vector3(posMarkerTL.transform.position.x + (os.getStartSizeW()/100.0f), posMarkerTL.transform.position.y - (os.getStartSizeH() /100.0f), posZ);
                        
                }
                else if (startpos == 3)
                {
                        tempShapeObj.transform.position = new Vector3(posMarkerTL.transform.position.x, middleY, posZ); // y middle of screen, x 0    
                }
                else if (startpos == 4)
                {
                        tempShapeObj.transform.position = new Vector3(posMarkerTL.transform.position.x, posMarkerBR.transform.position.y, posZ);
                }
                else if (startpos == 5) //BOTTOM
                {
                        tempShapeObj.transform.position = new Vector3(middleX, posMarkerBR.transform.position.y, posZ); //x middle, y bottom           
                }
                else if (startpos == 6)
                {
                        tempShapeObj.transform.position = new Vector3(posMarkerBR.transform.position.x, posMarkerBR.transform.position.y, posZ);
                }
                else
                {
                        // Only a random start records currentLocalPosX/Y, which image colouring
                        // later samples from; the other start types leave them as they were.
                        tempShapeObj.transform.position = new Vector3(UnityEngine.Random.Range(posMarkerTL.transform.position.x, posMarkerBR.transform.position.x), UnityEngine.Random.Range(posMarkerTL.transform.position.y, posMarkerBR.transform.position.y), posZ);
                        os.currentLocalPosX = tempShapeObj.transform.position.x;
                        os.currentLocalPosY = tempShapeObj.transform.position.y;
                }

                    //set size
                    float sz_width = (os.getStartSizeW() + os.getWidth()) /100.0f;
                    //+ bc for some reason 50 = default size
                    float sz_height = (os.getStartSizeH() + os.getHeight()) / 100.0f;
                    tempShapeObj.transform.localScale = new Vector3(sz_width, sz_height, 1.0f);

                    //tempShapeObj, size does not change bc its parent is 1,1 and child is size it want to be right off

                    //set colour
                    Color randColour = UnityEngine.Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
                    tempShapeObj.shape.GetComponent<Renderer>().material.color = randColour;
                    os.setColour(randColour);


                }


                // A random type of none adds the block's angle to the shape's rotation on each
                // pass, and any other type sets it outright. The angle turns the holder about z,
                // so a child moved by a rotation point swings around the holder's origin.
                if (data.codeItemType == "changeRotation")
                {

                    changeRotation cs = codeList.cRotation[data.listNum - 1];
                    float r = cs.getRotation();
                    int sr = cs.getShapeRefNum();
                    objectShape os = codeList.shapes[sr - 1];
                    if (cs.getRandomType() == "none")
                    {
                        os.incrRotation(r);
                    }
                    else
                    {
                        os.setRotation(r);
                    }


                    shapes[os.displayIndex].transform.rotation = Quaternion.Euler(0, 0, os.getRotation());
                }

                // Stores the block's colour choice on the shape, then picks the colour to show.
                // Random gives a new random colour each pass, palette asks the colour settings for
                // an entry by palette number, order type and position, and any other type uses the
                // block's own colour. The shown colour always takes the shape's current
                // transparency as alpha.
                if (data.codeItemType == "changeColour")
                {
                    changeColour cc = codeList.cColour[data.listNum - 1];
                    string colType = cc.getColourType();
                    Color colVal = cc.getColourVal();
                    int paletteVal = cc.getPaletteVal();
                    string paletteType = cc.getPaletteOrderType();
                    int paletteOrderPos = cc.getPaletteOrderPos();
                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];

                    os.setColour(colVal);
                    os.setColourType(colType);
                    os.setColourPalNum(paletteVal);

                    float trans = os.getTrans();
                    Color newCol = new Color(colVal.r, colVal.g, colVal.b, trans);

                    Color newCol2 = newCol;

                    if (os.getColourType() == "random")
                    {
                        //gen random colour, apply it to color val
                        newCol = UnityEngine.Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
                        os.setColour(newCol);
                        newCol2 = new Color(newCol.r, newCol.g, newCol.b, trans);
                    }
                    else if (os.getColourType() == "palette")
                    {
                        //get colour from palette;
                        newCol = colSettingsCont.getPaletteColour(paletteVal, paletteType, paletteOrderPos);

                        os.setColour(newCol);
                        newCol2 = new Color(newCol.r, newCol.g, newCol.b, trans);
                    }

                    shapes[os.displayIndex].shape.GetComponent<Renderer>().material.color = newCol2;



                }

                // The image types replace the block colour with the pixel of the chosen image
                // under the shape; either way, the shape's transparency becomes the alpha and the
                // result is stored on the shape.
                if (data.codeItemType == "setColour")
                {
                    setColour cc = codeList.sColour[data.listNum - 1];
                    string colType = cc.getColourType();
                    Color colVal = cc.getColourVal();

                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];

                    float trans = os.getTrans();
                    Color newCol = new Color(colVal.r, colVal.g, colVal.b, trans);

                    if (colType == "image" || colType == "imagepath")
                    {
                        



                        float curPosX = 0.0f;
                        float curPosY = 0.0f;
                        float posX = posMarkerTL.transform.position.x;
                        float posY = posMarkerBR.transform.position.y;
                        Debug.Log("tl:" + posX.ToString() + " tl.y:" + posY.ToString());
                        float sceneWidth = posMarkerBR.transform.position.x - posMarkerTL.transform.position.x;

                        // Converts the world offset from the bottom-left marker corner into
                        // pixels, using the horizontal scale for both axes. Markers 10 units apart
                        // on a 1000-pixel-wide screen give 100 pixels per unit, so a shape 5 units
                        // right of and 2 units above that corner samples pixel (500, 200).
                        float pixPerUnit = Screen.width / sceneWidth;

                        //figuring out x and y from the openGL model
                        //get the x and y
                        //get the bottom corner
                        //get difference
                        //apply this difference to image
                        //this gets current pixel position
                        curPosX = (os.currentLocalPosX - posX) * pixPerUnit;
                        // The position used is the last recorded currentLocalPos, set by a random
                        // start or a changePosition pass.
                        curPosY = (os.currentLocalPosY - posY) * pixPerUnit;

                        Debug.Log("current local x:" + os.currentLocalPosX + " currentx:" + curPosX);

                        colSetSettingsCont.selectImageNum(cc.selectedImageNum);
                        Color finalCol = colSetSettingsCont.getImageColour(curPosX, curPosY);
                        newCol = new Color(finalCol.r, finalCol.g, finalCol.b, trans);
                    }

                    os.setColour(newCol);
                    shapes[os.displayIndex].shape.GetComponent<Renderer>().material.color = newCol;

                }

                // Keeps the transparency on the shape so later colour blocks reuse it, and
                // reapplies the stored colour with it as alpha.
                if (data.codeItemType == "setTrans")
                {
                    setTransparency cc = codeList.sTrans[data.listNum - 1];
                    float trans = cc.getTransVal();

                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];

                    os.setTrans(trans);
                    Color col = os.getColour();
                    shapes[os.displayIndex].shape.GetComponent<Renderer>().material.color = new Color(col.r, col.g, col.b, trans);

                }

                if (data.codeItemType == "setFadeIn")
                {
                    // Baking stays off for the rest of the run, so periodic bakes no longer
                    // destroy shapes that are fading; reset() turns it back on.
                    doImageBake = false;
                    setFadeIn cc = codeList.sFadeIn[data.listNum - 1];
                    float time = cc.getFadeTime();

                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];

                    shapes[os.displayIndex].setFadeIn(time);

                }

                if (data.codeItemType == "setFadeOut")
                {
                    doImageBake = false;
                    setFadeOut cc = codeList.sFadeOut[data.listNum - 1];
                    float time = cc.getFadeTime();
                    float wait = cc.getWaitTime();

                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];

                    shapes[os.displayIndex].setFadeOut(time, wait);

                }

                // Moves the shape within its holder, so the holder's rotation turns it about a
                // different point: custom uses the block's offsets, topLeft puts the child at (-1,
                // 1), and any other type leaves the child where it is.
                if (data.codeItemType == "setRotationPoint")
                {
                    setRotation cc = codeList.sRotationPt[data.listNum - 1];
                    string cType = cc.getType();

                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];
                    if(cType == "custom")
                    {
                        shapes[os.displayIndex].shape.transform.localPosition = new Vector3(cc.getRotPtX(), cc.getRotPtY(), shapes[os.displayIndex].shape.transform.localPosition.z);
                    } else if(cType == "topLeft")
                    {
                        shapes[os.displayIndex].shape.transform.localPosition = new Vector3(-1.0f, 1.0f, shapes[os.displayIndex].shape.transform.localPosition.z);
                    }
                    

                }

                if (data.codeItemType == "setPosition")
                {
                    setPosition cc = codeList.sPosition[data.listNum - 1];
                    string cType = cc.getType();

                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];

                    //middle of scene markers
                    float middleX = (posMarkerTL.transform.position.x + ((posMarkerBR.transform.position.x - posMarkerTL.transform.position.x) / 2.0f));
                    float middleY = (posMarkerTL.transform.position.y + ((posMarkerBR.transform.position.y - posMarkerTL.transform.position.y) / 2.0f));

                    // Mouse mode follows the cursor while the left button is held; any other type
                    // puts the shape at the marker centre plus the block's offset, in world units.
                    if (cType == "mouse")
                    {
                        //update position from mouse
                        if (Input.GetMouseButton(0))
                        {
                            
                            // The mouse position in world space; the position is kept when the
                            // button is up.
                            Vector3 mousePoint = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, transform.position.z);
                            os.setPosX(mousePoint.x);
                            os.setPosY(mousePoint.y);
                        }

                        //set shape position
                        shapes[os.displayIndex].transform.localPosition = new Vector3(os.getPosX(), os.getPosY(), shapes[os.displayIndex].transform.localPosition.z);

                    }
                    else
                    {
                        //set shape position
                        float newPosX = (middleX + cc.getSetPosX()); //code position
                        float newPosY = (middleY + cc.getSetPosY()); //code position
                        shapes[os.displayIndex].transform.localPosition = new Vector3(newPosX, newPosY, shapes[os.displayIndex].transform.localPosition.z);
                    }
                    
                }

                if (data.codeItemType == "changeSize")
                {
                    changeSize cc = codeList.cSize[data.listNum - 1];
                    float sizew = cc.getSizeW();
                    float sizeh = cc.getSizeH();

                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];

                    // Per axis, a range type sets the size outright and any other type adds to it.
                    if(cc.randomTypeW == "range")
                    {
                        os.setWidth(sizew);
                        Debug.Log("setting range width of " + sizew);
                    } else
                    {
                        os.incrWidth(sizew);
                    }
                    


                    if(cc.randomTypeH == "range")
                    {
                        os.setHeight(sizeh);
                    } else
                    {
                        os.incrHeight(sizeh);
                    }
                    

                    // Scale is normally the start size plus the change, in hundredths, but a range
                    // axis ignores the start size. With a start width of 50 and a width that has
                    // reached 30, the scale is (50 + 30) / 100 = 0.8, while a range width of 80
                    // also gives 0.8.
                    float sz_width = (os.getStartSizeW() + os.getWidth()) / 100.0f;
                    float sz_height = (os.getStartSizeH() + os.getHeight()) / 100.0f;

                    if (cc.randomTypeW == "range")
                    {
                        sz_width = os.getWidth() / 100.0f;
                    }

                    if (cc.randomTypeH == "range")
                    {
                        sz_height = os.getHeight() / 100.0f;
                    }
                    //+ bc for some reason 50 = default size
                    shapes[os.displayIndex].transform.localScale = new Vector3(sz_width, sz_height, 1.0f);

                }

                if (data.codeItemType == "changePosition")
                {
                    changePosition cc = codeList.cPosition[data.listNum - 1];


                    int sr = cc.getShapeRefNum();

                    objectShape os = codeList.shapes[sr - 1];

                    //dodge the initial first loop draw
                    if (loopCounter > 1)
                    {

                        //if no tiling
                        if (cc.getTile() == "none")
                        {

                            //get position, inrement shape position
                            float incrX = cc.getPosX();
                            float incrY = cc.getPosY();
                            os.incrPosX(incrX);
                            // -999 marks a random coordinate; it is restored after the increment
                            // so the random check below still sees it.
                            if (incrX == -999.0f)
                            {
                                os.setPosX(-999.0f);
                            }

                            os.incrPosY(incrY);
                            if (incrY == -999.0f)
                            {
                                os.setPosY(-999.0f);
                            }
                        }
                        else if (os.getStartType() == 6)
                        {
                            //tiling right to left
                            //printing shape on the left, and then tiling higher and to the right hand edge
                            //positions in pixel style coordinates, not percent as of 9.3.20


                            os.incrPosX(os.getStartSizeW() * -2);

                            float posXWorld = posMarkerTL.transform.position.x - ((os.getPosX()/100.0f));
                            Debug.Log("pos:" + posXWorld.ToString() + " tl:" + posMarkerTL.transform.position.x.ToString());

                            if (posXWorld >= posMarkerBR.transform.position.x)
                            {
                                os.incrPosY(os.getStartSizeH() * 2);
                                os.setPosX(0.0f);
                            }
                        }
                        else
                        {

                            // Each pass steps the stored x by twice the start width; once TL.x + x
                            // / 100 reaches the right marker, the row drops by twice the start
                            // height and x restarts at 0. With a start width of 50 and markers 10
                            // units apart, x wraps on the tenth step, when it reaches 1000.
                            if(tileTogether == true)
                            {
                                os.setPosX(nextTilePosX);
                                os.setPosY(nextTilePosY);
                                Debug.Log("nextx:" + nextTilePosX);
                            } 

                            os.incrPosX(os.getStartSizeW() * 2);
                            

                            if (posMarkerTL.transform.position.x + ((os.getPosX()/100.0f)) >= posMarkerBR.transform.position.x)
                            {
                                os.incrPosY(os.getStartSizeH() * -2);
                                os.setPosX(0.0f);
                            }

                            // Saves the cursor for the next tiling shape.
                            if (tileTogether == true)
                            {
                                nextTilePosX = os.getPosX();
                                nextTilePosY = os.getPosY();
                            }
                        }



                        // The stored position divided by 100 is added to the holder's current
                        // position; a -999 coordinate instead picks a random point between the
                        // markers on that axis.
                        float newPosX = shapes[os.displayIndex].transform.localPosition.x + os.getPosX()/100.0f;
                        if (os.getPosX() == -999.0f)
                        {
                            newPosX = UnityEngine.Random.Range(posMarkerTL.transform.position.x, posMarkerBR.transform.position.x);
                        }
                        float newPosY = shapes[os.displayIndex].transform.localPosition.y + os.getPosY()/100.0f;
                        if (os.getPosY() == -999.0f)
                        {
                            newPosY = UnityEngine.Random.Range(posMarkerTL.transform.position.y, posMarkerBR.transform.position.y);
                        }

                        //assign these values and update
                        os.currentLocalPosX = newPosX;
                        os.currentLocalPosY = newPosY;
                        shapes[os.displayIndex].transform.localPosition = new Vector3(newPosX, newPosY, shapes[os.displayIndex].transform.localPosition.z);

                        //move shape container around via transform
                    }
                }
            }

            if(loopCounter > numberOfLoops && numberOfLoops != -1)
            {
                stopLoop();
            }
            
        }
                







    }
}

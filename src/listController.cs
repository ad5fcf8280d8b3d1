/*
 * Keeps the list of code blocks that make up an art program, held as UI children of this
 * transform: shapes, blocks that change or set rotation, size, colour, position, transparency and
 * fades, and one repeat loop around them. Each block kind has its own list and a matching counter,
 * and each block carries a 1-based list index equal to its list position + 1, which the
 * reset...Indexes methods restore after every removal. Add methods clone a prefab, insert it just
 * above the loop's bottom piece and resize the loop edge from the child count. buildLoadedPlan
 * rebuilds the list from saved XML, the sample builders create fixed programs, and resetCode
 * destroys every block. Start must run first, because it creates the lists and the loop that every
 * add method reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
public class listController : MonoBehaviour
{

    /// <summary>
    /// Prefabs cloned by the add methods, one for each block kind; repeatBlock and repeatEnd are
    /// the top and bottom pieces of the loop.
    /// </summary>
    public objectShape ItemShape;
    public changeRotation changeRotBlock;
    public changePosition changePosBlock;
    public changeColour changeColBlock;
    public changeSize changeSizeBlock;
    public setColour setColBlock;
    public setRotation setRotBlock;
    public setTransparency setTransBlock;
    public setPosition setPosBlock;
    public setFadeIn setFadeInBlock;
    public setFadeOut setFadeOutBlock;
    /// <summary>
    /// Shows the raw XML text passed to buildLoadedPlan.
    /// </summary>
    public Text debugcode;
    /// <summary>
    /// Supplies the art title and author for getArtTitle and getArtAuthor, and receives them back
    /// when a plan is loaded.
    /// </summary>
    public saveArtController saveArtMsgBox;
    /// <summary>
    /// Takes the background colour and tile method number read from a plan or set by a sample.
    /// </summary>
    public backgroundController backCont;
    /// <summary>
    /// Image library that setColour blocks loaded from XML register their image path with.
    /// </summary>
    public setColourSettingsController setColourSettings;
    public repeatLoop repeatBlock;
    public repeatBottomController repeatEnd;
    public ScrollRect scrollrect;
    /// <summary>
    /// Opens and hides the settings panels and gives palette lengths to loaded colour-change
    /// blocks.
    /// </summary>
    public settingsController settings;

    /// <summary>
    /// One list per block kind, in creation order. resetCounters replaces all of them except
    /// rLoops.
    /// </summary>
    public List<objectShape> shapes;
    public List<changeRotation> cRotation;
    public List<changeSize> cSize;
    public List<changeColour> cColour;
    public List<changePosition> cPosition;
    public List<setRotation> sRotationPt;
    public List<setColour> sColour;
    public List<setPosition> sPosition;
    public List<setTransparency> sTrans;
    public List<setFadeIn> sFadeIn;
    public List<setFadeOut> sFadeOut;
    /// <summary>
    /// Only rLoops[0] is read in this class. Start adds it, and neither resetCode nor resetCounters
    /// removes it, so it outlives every reset.
    /// </summary>
    public List<repeatLoop> rLoops;
    /// <summary>
    /// Bottom piece of the repeat loop. Each new block takes its sibling index, which pushes the
    /// bottom piece down one place, so new blocks always land just inside the loop's end.
    /// </summary>
    private Transform bottomLoopTransform;
    /// <summary>
    /// One counter per list. Each add increments its counter and each removal decrements it, so the
    /// counter stays equal to the list's Count and counter - 1 reaches the block just added.
    /// </summary>
    int shapeCounter, positionCounter, sizeCounter, rotationCounter, colourCounter, rotationPtCounter;
    int transCounter, fadeInCounter, fadeOutCounter, setColourCounter, setPositionCounter, repeatCounter;
    private string[] shapeNames;
    /// <summary>
    /// Type and number of the last shape added. Every later non-shape block is passed these, which
    /// ties it to that shape. The loop made in Start receives null and 0 because no shape exists
    /// yet.
    /// </summary>
    private int currentObjectRefNum;
    private string currentObjectRefType;
    /// <summary>
    /// Selection set by showSettings and cleared by hideHighLight. selectedIndex is the block's
    /// 1-based list index, and -1 means nothing is selected.
    /// </summary>
    private string selectedType;
    private int selectedIndex = -1;
    /// <summary>
    /// Message shown after resetCode empties the list and hidden again once a shape is added.
    /// </summary>
    public GameObject sideMenuMessage;
    // Start is called before the first frame update
    void Start()
    {
        sideMenuMessage.SetActive(false);
        // The lists are created here before addRepeat, which adds to rLoops.
        shapes = new List<objectShape>();
        cRotation = new List<changeRotation>();
        cColour = new List<changeColour>();
        cSize = new List<changeSize>();
        cPosition = new List<changePosition>();
        sColour = new List<setColour>();
        sPosition = new List<setPosition>();
        sTrans = new List<setTransparency>();
        sFadeIn = new List<setFadeIn>();
        sFadeOut = new List<setFadeOut>();
        sRotationPt = new List<setRotation>();
        rLoops = new List<repeatLoop>(); 
        shapeNames = new string[] {"square","square solid","circle","circle solid", "line", "triangle left solid", "triangle left", "triangle right solid", "triangle right", "square outline" };
        // Must come after the lists are built. Every add method uses bottomLoopTransform and
        // rLoops[0], and this call is what creates both.
        addRepeat();
    }

    public string getSelectedType()
    {
        // Empty after hideHighLight, and null before the first selection.
        return selectedType;
    }
    /// <summary>
    /// Passes a caller-chosen value straight to the loop instead of taking it from the child count.
    /// </summary>
    public void refreshLoopEdge(float scale){
        Debug.Log("wait over");
        rLoops[0].refereshLoopEdge(scale);
    }
    



    /// <summary>
    /// Builds a one-shape program that changes colour. shapes[0] and cColour[0] are the new blocks
    /// only when those lists were empty before the call, as they are after resetCode.
    /// </summary>
    public void buildSampleOne()
    {
        addShape(true);
        shapes[0].setData(1, 100, 100, 0);
        addChangeColour(true);
        Color c = new Color(255, 255, 255, 0);
        cColour[0].setData("palette", c, 1, "random");
        // The loop edge is resized from the full child count once both blocks exist.
        rLoops[0].refereshLoopEdge(transform.childCount);
    }
    /// <summary>
    /// Builds a program with one shape that rotates and changes size each pass. It has the same
    /// empty-list precondition as buildSampleOne.
    /// </summary>
    public void buildSampleTwo()
    {
        addShape(true);
        shapes[0].setData(10, 100, 100, 1);
        addChangeRot(true);
        cRotation[0].setData(1, "none");
        addChangeSize(true);
        cSize[0].setData(1, 1);
        rLoops[0].refereshLoopEdge(transform.childCount);
    }
    /// <summary>
    /// Builds a shape with rotation, size and colour changes and a set rotation point. It indexes
    /// element 0 of four lists, so all four must start empty.
    /// </summary>
    public void buildSampleFour()
    {
        addShape(true);
        shapes[0].setData(21, 100, 100, 1);
        addChangeRot(true);
        cRotation[0].setData(7, "none");
        addChangeSize(true);
        cSize[0].setData(1, 1);
        addChangeColour(true);
        Color c = new Color(255, 255, 255, 0);
        cColour[0].setData("palette", c, 2, "random");
        addSetRotPt(true);
        sRotationPt[0].setData("topLeft", 0, 0);
        rLoops[0].refereshLoopEdge(transform.childCount);
    }
    /// <summary>
    /// Builds a shape that moves and rotates between 0 and 90 from values, raises the loop count to
    /// 400 and sets background tile method 2.
    /// </summary>
    public void buildSampleThree()
    {
        addShape(true);
        shapes[0].setData(28, 40, 40, 2);
        addChangePos(true);
        cPosition[0].setData(0,0,"horiz");
        addChangeRot(true);
        cRotation[0].setData(0, "data");
        List<float> vals = new List<float>();
        float min = 0;
        float max = 90;
        vals.Add(min);
        vals.Add(max);
        // The rotation change reads its range from this two-item list, min first and max second.
        cRotation[0].setRotationValues(vals);
        rLoops[0].setLoopMax(400);
        rLoops[0].refereshLoopEdge(transform.childCount);
        backCont.setTileMethodNum(2);
    }
    public void startFilmFestival()
    {
    }

    /// <summary>
    /// Title comes from the save dialog; getArtAuthor likewise reads its author.
    /// </summary>
    public string getArtTitle()
    {
        return saveArtMsgBox.getArtTitle();
    }
    public string getArtAuthor()
    {
        return saveArtMsgBox.getArtAuthor();
    }
    /// <summary>
    /// Rebuilds the program from saved XML. It clears the current blocks, reads background and
    /// title settings from the root, then adds one block per child element. Each block is created
    /// with fromCode true, so no drag starts, and is filled from its Data element's attributes in
    /// document order. Shapes are sorted and renumbered at the end. Child types not matched below
    /// are skipped.
    /// </summary>
    public void buildLoadedPlan(string data)
    {   
        // The old program is cleared before parsing, so a parse failure leaves an empty list.
        resetCode();

        Debug.Log(data);
        // Shows the loaded XML text in the debug text field.
        debugcode.text = data;
        XmlDocument xmlDoc = new XmlDocument(); 
        // With no resolver, XmlDocument does not fetch external DTDs or entities the text refers
        // to.
        xmlDoc.XmlResolver = null;

        // LoadXml throws XmlException on malformed text, and nothing here catches it.
        xmlDoc.LoadXml(data);
        XmlNode root = xmlDoc.DocumentElement;
        // The title and artist attributes must be present, because a missing one makes
        // Attributes[...] null and reading Value then throws.
        string nameArt = root.Attributes["title"].Value;
        string artistName = root.Attributes["artist"].Value;
        Debug.Log("setting background colour");
        // A missing backNum falls back to background 0, while a missing tileMethod leaves the
        // current tile method unchanged.
        if (root.Attributes["backNum"] != null)
        {
            // XmlConvert.ToInt32 throws FormatException on text that is not a whole number; every
            // listNum and shapeNum below is read the same way.
            backCont.setBackgroundColour(XmlConvert.ToInt32(root.Attributes["backNum"].Value));
        }
        else
        {
            backCont.setBackgroundColour(0);
        }
        Debug.Log("setting tileMethod ");
        if (root.Attributes["tileMethod"] != null)
        {
            backCont.setTileMethodNum(XmlConvert.ToInt32(root.Attributes["tileMethod"].Value));
        }
        Debug.Log("art:" + nameArt + " by " + artistName);

         saveArtMsgBox.setNameArtist(nameArt,artistName);
        // Children are read in document order, so each block is appended to its list in the order
        // it was saved.
        foreach (XmlNode block in root.ChildNodes)
        {
            Debug.Log("type:" + block.Attributes["type"].Value);
            string type = block.Attributes["type"].Value;
            List<string> valList = new List<string>();
      
            if (type == "repeat")
            {
                // The loop from Start is reused; a repeat element only sets its loop count and
                // adds no new loop.
                rLoops[0].setLoopMax(XmlConvert.ToInt32(block.Attributes["numLoops"].Value));
            }
            else if (type == "createShape")
            {
                addShape(true);
                // SelectSingleNode returns the first child named Data, and every attribute on it
                // is copied as a string, in document order, into valList.
                XmlNode dataNode = block.SelectSingleNode("Data");
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                // shapeCounter - 1 is the shape addShape just appended, because the counter
                // matches the list Count.
                shapes[shapeCounter-1].setDataFromXML(valList);
                
                // The saved list and shape numbers are put back so that blocks keep pointing at
                // the same shape they did when saved.
                shapes[shapeCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
            else if (type == "changeRotation")
            {
                addChangeRot(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                cRotation[rotationCounter - 1].setDataFromXML(valList);
                cRotation[rotationCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
            else if (type == "changeSize")
            {
                addChangeSize(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                cSize[sizeCounter - 1].setDataFromXML(valList);
                cSize[sizeCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
           else if (type == "changePosition")
            {
                addChangePos(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                cPosition[positionCounter - 1].setDataFromXML(valList);
                cPosition[positionCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
           else if (type == "changeColour")
            {
                 addChangeColour(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                // Colour blocks also need a palette length, which is looked up from the second
                // Data attribute after the data is set.
                cColour[colourCounter - 1].setDataFromXML(valList);
                int numVal = 0;
                // valList[1] is the second Data attribute, so the element needs at least two. If
                // it is not an integer, TryParse leaves numVal at 0. For example, a second
                // attribute of "3" makes getPaletteLength(3) the length.
                int.TryParse(valList[1], out numVal);
                cColour[colourCounter - 1].setPaletteLength(settings.getPaletteLength(numVal));
                cColour[colourCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
           else if (type == "setRotationPoint")
            {
                addSetRotPt(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                sRotationPt[rotationPtCounter - 1].setDataFromXML(valList);
                sRotationPt[rotationPtCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
            else if (type == "setTrans")
            {
                addSetTrans(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                sTrans[transCounter - 1].setDataFromXML(valList);
                sTrans[transCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
            else if (type == "setFadeIn")
            {
                addFadeIn(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                sFadeIn[fadeInCounter - 1].setDataFromXML(valList);
                sFadeIn[fadeInCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
            else if (type == "setFadeOut")
            {
                addFadeOut(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                sFadeOut[fadeOutCounter - 1].setDataFromXML(valList);
                sFadeOut[fadeOutCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
            else if (type == "setPosition")
            {
                addSetPos(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                sPosition[setPositionCounter - 1].setDataFromXML(valList);
                sPosition[setPositionCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
            else if (type == "setColour")
            {
                addSetColour(true);
                XmlNode dataNode = block.SelectSingleNode("Data");
                
                for (int i = 0; i < dataNode.Attributes.Count; i++)
                {
                    valList.Add(dataNode.Attributes[i].Value);
                }
                
                sColour[setColourCounter - 1].setDataFromXML(valList);
                // The image path read from XML is added to the image library, and the number the
                // library returns becomes the block's selected image.
                sColour[setColourCounter - 1].selectedImageNum = setColourSettings.addToImageLibrary(sColour[setColourCounter - 1].getImagePath());
                sColour[setColourCounter - 1].setListAndShapeNumbers(XmlConvert.ToInt32(block.Attributes["listNum"].Value), XmlConvert.ToInt32(block.Attributes["shapeNum"].Value));
            }
        }
        // A shape dropped above another is saved first with the higher number, so each shape
        // goes back to the place its saved number gives.
        shapes.Sort((a, b) => a.itemData.shapeNumber.CompareTo(b.itemData.shapeNumber));
        // Sorting moved the shapes, so their list indexes are renumbered to match their new
        // positions.
        resetShapeIndexes();
         rLoops[0].refereshLoopEdge(transform.childCount);

    }
    public int getLoopMax()
    {
      // Loop count of the single repeat loop.
      return  rLoops[0].getLoopMax();
    }
    
    /// <summary>
    /// Deletes the selected shape and every block of every kind whose shape reference equals that
    /// shape's objectRefNum. selectedIndex must be the shape's 1-based list index.
    /// howManyBlocksToDelete counts each destroyed object, because Unity's Destroy takes effect
    /// only at the end of the frame, so transform.childCount still includes them when the loop edge
    /// is resized.
    /// </summary>
    public void deleteSelectedShape()
    {
        if (selectedIndex != -1)
        {
            int blockIndex = selectedIndex -1;

            // Starts at 1 for the shape itself; each matching block found below adds 1.
            int howManyBlocksToDelete = 1;
            // The ref number is read before RemoveAt, so it is still available for matching the
            // other lists.
            int objectRefNum= shapes[blockIndex].objectRefNum;
            if (shapes[blockIndex] != null)
            {
                Destroy(shapes[blockIndex].shapeGameObject);
                shapes.RemoveAt(blockIndex);
                shapeCounter--;
               
                // Remaining shapes are renumbered so each list index is again its position + 1.
                resetShapeIndexes();
            }
            // This sweep repeats for each block kind below: destroy, remove, decrement the
            // counter, renumber, then step i back. For example, in a list of three where items 1
            // and 2 match, removing item 1 moves item 2 into slot 1, and the i-- lets the next
            // pass check it.
            for (int i=0;i<sColour.Count;i++)
            {
                if (sColour[i]!=null)
                {
                    if(sColour[i].getShapeRefNum()==objectRefNum)
                    {
                        Destroy(sColour[i].colourGameObject);
                        howManyBlocksToDelete++;
                        // Because list indexes are kept at position + 1 after each removal, selIn
                        // equals i here; i steps back so the block moved into slot i is checked.
                        int selIn = sColour[i].getListIndex() - 1;
                        sColour.RemoveAt(selIn);
                        setColourCounter--;
                        resetSetColourIndexes();
                        i--;
                    }
                }
            }
            // Same sweep for transparency blocks tied to the deleted shape.
            for (int i=0;i<sTrans.Count;i++)
            {
                if (sTrans[i]!=null)
                {
                    if(sTrans[i].getShapeRefNum()==objectRefNum)
                    {
                        Destroy(sTrans[i].transGameObject);
                        howManyBlocksToDelete++;
                        int selIn = sTrans[i].getListIndex() - 1;
                        sTrans.RemoveAt(selIn);
                        transCounter--;
                        resetSetTransIndexes();
                        i--;
                    }
                }
            }
            // Same sweep for fade-in blocks.
            for (int i=0;i<sFadeIn.Count;i++)
            {
                if (sFadeIn[i]!=null)
                {
                    if(sFadeIn[i].getShapeRefNum()==objectRefNum)
                    {
                        Destroy(sFadeIn[i].fadeInGameObject);
                        howManyBlocksToDelete++;
                        int selIn = sFadeIn[i].getListIndex() - 1;
                        sFadeIn.RemoveAt(selIn);
                        fadeInCounter--;
                        resetSetFadeInIndexes();
                        i--;
                    }
                }
            }
            for (int i = 0; i < sFadeOut.Count; i++)
            {
                if (sFadeOut[i] != null)
                {
                    if (sFadeOut[i].getShapeRefNum() == objectRefNum)
                    {
                        Destroy(sFadeOut[i].fadeOutGameObject);
                        howManyBlocksToDelete++;
                        int selIn = sFadeOut[i].getListIndex() - 1;
                        sFadeOut.RemoveAt(selIn);
                        fadeOutCounter--;
                        resetSetFadeOutIndexes();
                        i--;
                    }
                }
            }
            // Same sweep for set-rotation-point blocks, then for each change-block kind and for
            // set-position blocks.
            for (int i = 0; i < sRotationPt.Count; i++)
            {
                if (sRotationPt[i] != null)
                {
                    if (sRotationPt[i].getShapeRefNum() == objectRefNum)
                    {
                        Destroy(sRotationPt[i].rotationGameObject);
                        howManyBlocksToDelete++;
                        int selIn = sRotationPt[i].getListIndex() - 1;
                        sRotationPt.RemoveAt(selIn);
                        rotationPtCounter--;
                        resetSetRotationIndexes();
                        i--;
                    }
                }
            }
            for (int i = 0; i < cColour.Count; i++)
            {
                if (cColour[i] != null)
                {
                    if (cColour[i].getShapeRefNum() == objectRefNum)
                    {
                        Destroy(cColour[i].colourGameObject);
                        howManyBlocksToDelete++;
                        int selIn = cColour[i].getListIndex() - 1;
                        cColour.RemoveAt(selIn);
                        colourCounter--;
                        resetColourIndexes();
                        i--;
                    }
                }
            }
            for (int i=0;i<cRotation.Count;i++)
            {
                if (cRotation[i] != null)
                {
                    if (cRotation[i].getShapeRefNum() == objectRefNum)
                    {
                        Destroy(cRotation[i].rotationGameObject);
                        howManyBlocksToDelete++;
                        int selIn = cRotation[i].getListIndex() - 1;
                        cRotation.RemoveAt(selIn);
                        rotationCounter--;
                        resetRotationIndexes();
                        i--;
                    }
                }
            }
            for (int i=0;i<sPosition.Count;i++)
            {
                if (sPosition[i] != null)
                {
                    if (sPosition[i].getShapeRefNum() == objectRefNum)
                    {
                        Destroy(sPosition[i].setPosGameObject);
                        howManyBlocksToDelete++;
                        int selIn = sPosition[i].getListIndex() - 1;
                        sPosition.RemoveAt(selIn);
                        setPositionCounter--;
                        resetSetPositionIndexes();
                        i--;
                    }
                }
            }
            for (int i=0;i<cSize.Count;i++)
            {
                if (cSize[i] != null)
                {
                    if (cSize[i].getShapeRefNum() == objectRefNum)
                    {
                        Destroy(cSize[i].sizeGameObject);
                        howManyBlocksToDelete++;
                        int selIn = cSize[i].getListIndex() - 1;
                        cSize.RemoveAt(selIn);
                        sizeCounter--;
                        resetSizeIndexes();
                        i--;
                    }
                }
            }
            for (int i=0;i<cPosition.Count;i++)
            {
                if (cPosition[i] != null)
                {
                    if (cPosition[i].getShapeRefNum() == objectRefNum)
                    {
                        Destroy(cPosition[i].positionGameObject);
                        howManyBlocksToDelete++;
                        int selIn = cPosition[i].getListIndex() - 1;
                        cPosition.RemoveAt(selIn);
                        positionCounter--;
                        resetPositionIndexes();
                        i--;
                    }
                }
            }
           
            // Clearing the selection sets selectedIndex back to -1, so a repeated call deletes
            // nothing.
            hideHighLight();
            Debug.Log("child count:" + transform.childCount.ToString());
           
            // Subtracts the destroyed objects, which still count as children during this frame.
            // For example, 10 children with a shape and 2 of its blocks destroyed gives 7.
            rLoops[0].refereshLoopEdge(transform.childCount - howManyBlocksToDelete);
        }
    }
    public void refreshLoopEdge()
    {
        // Sizes the loop edge for one fewer child than are currently present;
        // refreshLoopEdgeAllRows uses the full count.
        rLoops[0].refereshLoopEdge(transform.childCount-1);
    }
    public void refreshLoopEdgeAllRows()
    {
        // Uses the whole child count, for when no destroyed block is still waiting to go.
        rLoops[0].refereshLoopEdge(transform.childCount);
    }

    /// <summary>
    /// Deletes only the selected block. selectedType picks the list, and selectedIndex - 1 gives
    /// the position in it. "colour", "size", "position" and "rotation" pick change blocks, and the
    /// other names pick set blocks. Each branch destroys the object, removes it from its list,
    /// decrements the counter and renumbers the list.
    /// </summary>
    public void deleteSelected()
    {
        Debug.Log("dele selected" + selectedIndex.ToString() + "selectedType:"+selectedType);
        if (selectedIndex != -1)
        {
            // Converts the 1-based list index to a list position; selectedIndex 3 removes element
            // 2.
            int blockIndex = selectedIndex -1;

            if (selectedType == "colour")
            {
                if (cColour[blockIndex] != null)
                {
                    Destroy(cColour[blockIndex].colourGameObject);
                    cColour.RemoveAt(blockIndex);
                    colourCounter--;
                    resetColourIndexes();
                }
            }
            else if (selectedType == "shape")
            {
                if (shapes[blockIndex] != null) { Destroy(shapes[blockIndex].shapeGameObject); }
            }
            else if (selectedType == "repeat")
            {
                if (rLoops[blockIndex] != null) { 
                }
            }
            else if (selectedType == "size")
            {
                if (cSize[blockIndex] != null)
                {
                    Destroy(cSize[blockIndex].sizeGameObject);
                    cSize.RemoveAt(blockIndex);
                    sizeCounter--;
                    resetSizeIndexes();
                }
            }
            else if (selectedType == "position")
            {
                Debug.Log("pos");
                if (cPosition[blockIndex] != null)
                {
                    Destroy(cPosition[blockIndex].positionGameObject);
                    cPosition.RemoveAt(blockIndex);
                    positionCounter--;
                    resetPositionIndexes();
                }
            }
            else if (selectedType == "rotation")
            {
                if (cRotation[blockIndex] != null)
                {
                    Destroy(cRotation[blockIndex].rotationGameObject);
                    cRotation.RemoveAt(blockIndex);
                    rotationCounter--;
                    resetRotationIndexes();
                }
            }
            else if (selectedType == "setRotationPoint")
            {
                if (sRotationPt[blockIndex] != null)
                {
                    Destroy(sRotationPt[blockIndex].rotationGameObject);
                    sRotationPt.RemoveAt(blockIndex);
                    rotationPtCounter--;
                    resetSetRotationIndexes();
                }
            }
            else if (selectedType == "setTrans")
            {
                if (sTrans[blockIndex] != null)
                {
                    // Before the block goes, the shape it refers to has its transparency reset.
                    // The shape is found at position refNum - 1, which relies on shape ref numbers
                    // matching shape list positions + 1.
                    shapes[sTrans[blockIndex].getShapeRefNum() - 1].resetTrans();
                    Destroy(sTrans[blockIndex].transGameObject);
                    sTrans.RemoveAt(blockIndex);
                    transCounter--;
                    resetSetTransIndexes();
                }
            }
            else if (selectedType == "setFadeIn")
            {
                if (sFadeIn[blockIndex] != null)
                {
                    Destroy(sFadeIn[blockIndex].fadeInGameObject);
                    sFadeIn.RemoveAt(blockIndex);
                    fadeInCounter--;
                    resetSetFadeInIndexes();
                }
            }
            else if (selectedType == "setFadeOut")
            {
                if (sFadeOut[blockIndex] != null)
                {
                    Destroy(sFadeOut[blockIndex].fadeOutGameObject);
                    sFadeOut.RemoveAt(blockIndex);
                    fadeOutCounter--;
                    resetSetFadeOutIndexes();
                }
            }
            else if (selectedType == "setPosition")
            {
                if (sPosition[blockIndex] != null)
                {
                    Destroy(sPosition[blockIndex].setPosGameObject);
                    sPosition.RemoveAt(blockIndex);
                    setPositionCounter--;
                    resetSetPositionIndexes();
                }
            }
            else if (selectedType == "setColour")
            {
                if (sColour[blockIndex] != null)
                {
                    Destroy(sColour[blockIndex].colourGameObject);
                    sColour.RemoveAt(blockIndex);
                    setColourCounter--;
                    resetSetColourIndexes();
                }
            }
               
            hideHighLight();
            // Minus one because the destroyed block is still a child until the frame ends.
            rLoops[0].refereshLoopEdge(transform.childCount-1);
        }
    }

    /// <summary>
    /// Renumbers shapes so each list index is its position + 1. After removing the first of three
    /// shapes, the two left get 1 and 2. Null entries keep their slot but are not numbered. The
    /// other reset methods do the same for their own lists.
    /// </summary>
    void resetShapeIndexes()
    {
        for(int i = 0; i < shapes.Count; i++)
        {
            if (shapes[i] != null) { shapes[i].setListIndex(i+1);
               
            }
        }
    }
    /// <summary>
    /// Change-colour version. The position, rotation, set-rotation, transparency, fade,
    /// set-position, size and set-colour versions below follow the same rule.
    /// </summary>
    void resetColourIndexes()
    {
        for(int i = 0; i < cColour.Count; i++)
        {
            if (cColour[i] != null) { cColour[i].setListIndex(i+1); }
        }
    }
    void resetPositionIndexes()
    {
        for(int i = 0; i < cPosition.Count; i++)
        {
            if (cPosition[i] != null) { cPosition[i].setListIndex(i+1); }
        }
    }
    void resetRotationIndexes()
    {
        for(int i = 0; i < cRotation.Count; i++)
        {
            if (cRotation[i] != null) { cRotation[i].setListIndex(i+1); }
        }
    }
    void resetSetRotationIndexes()
    {
        for(int i = 0; i < sRotationPt.Count; i++)
        {
            if (sRotationPt[i] != null) { sRotationPt[i].setListIndex(i+1); }
        }
    }
    void resetSetTransIndexes()
    {
        for (int i = 0; i < sTrans.Count; i++)
        {
            if (sTrans[i] != null) { sTrans[i].setListIndex(i + 1); }
        }
    }
    void resetSetFadeInIndexes()
    {
        for (int i = 0; i < sFadeIn.Count; i++)
        {
            if (sFadeIn[i] != null) { sFadeIn[i].setListIndex(i + 1); }
        }
    }
    void resetSetFadeOutIndexes()
    {
        for (int i = 0; i < sFadeOut.Count; i++)
        {
            if (sFadeOut[i] != null) { sFadeOut[i].setListIndex(i + 1); }
        }
    }
    void resetSetPositionIndexes()
    {
        for (int i = 0; i < sPosition.Count; i++)
        {
            if (sPosition[i] != null) { sPosition[i].setListIndex(i + 1); }
        }
    }
    void resetSizeIndexes()
    {
        for (int i = 0; i < cSize.Count; i++)
        {
            if (cSize[i] != null) { cSize[i].setListIndex(i + 1); }
        }
    }
    void resetSetColourIndexes()
    {
        for (int i = 0; i < sColour.Count; i++)
        {
            if (sColour[i] != null) { sColour[i].setListIndex(i + 1); }
        }
    }


    /// <summary>
    /// Clears the whole program. The name is reset, the empty-list message appears, the selection
    /// is cleared and every block object is destroyed. resetCounters then sets the counters to zero
    /// and the lists to new empty lists. The repeat loop and its bottom piece stay, so rLoops[0]
    /// and bottomLoopTransform are still there for the next add.
    /// </summary>
    public void resetCode()
    {
        Debug.Log("reset");
        
        saveArtMsgBox.resetName();
        sideMenuMessage.SetActive(true);
        hideHighLight();
        // Each list is walked and its block objects destroyed. The lists themselves are replaced
        // afterwards in resetCounters.
        for (int i=0; i<shapes.Count; i++)
        {
            if (shapes[i] != null) { Destroy(shapes[i].shapeGameObject); }
        }
        for (int i = 0; i < cColour.Count; i++)
        {
            if (cColour[i] != null)
            {
                Destroy(cColour[i].colourGameObject);
            }
        }
        for (int i = 0; i < cRotation.Count; i++)
        {
            if (cRotation[i] != null)
            {
                Destroy(cRotation[i].rotationGameObject);
            }
        }
        for (int i = 0; i < rLoops.Count; i++)
        {
            if (rLoops[i] != null)
            {
            }
        }
        for (int i = 0; i < cSize.Count; i++)
        {
            if (cSize[i] != null)
            {
                Destroy(cSize[i].sizeGameObject);
            }
        }
        for (int i =0;i < cPosition.Count;i++)
        {
            if (cPosition[i] != null)
            {
                Destroy(cPosition[i].positionGameObject);
            }
        }
        for (int i = 0; i < sColour.Count; i++)
        {
            if (sColour[i] != null)
            {
                Destroy(sColour[i].colourGameObject);
            }
        }
        for (int i = 0; i < sPosition.Count; i++)
        {
            if (sPosition[i] != null)
            {
                Destroy(sPosition[i].setPosGameObject);
            }
        }
        for (int i = 0; i < sTrans.Count; i++)
        {
            if (sTrans[i] != null)
            {
                Destroy(sTrans[i].transGameObject);
            }
        }
        for (int i = 0; i < sFadeIn.Count; i++)
        {
            if (sFadeIn[i] != null)
            {
                Destroy(sFadeIn[i].fadeInGameObject);
            }
        }
        for (int i = 0; i < sFadeOut.Count; i++)
        {
            if (sFadeOut[i] != null)
            {
                Destroy(sFadeOut[i].fadeOutGameObject);
            }
        }
        for (int i = 0; i < sRotationPt.Count; i++)
        {
            if (sRotationPt[i] != null)
            {
                Destroy(sRotationPt[i].rotationGameObject);
            }
        }
        // Must come after the destroy loops, because they read the old lists that this call
        // replaces.
        resetCounters();
        // A fixed value is passed instead of the child count, since destroyed blocks remain
        // children until the end of this frame.
        rLoops[0].refereshLoopEdge(1f);
    }
    /// <summary>
    /// Sets every counter to zero and gives each block list a new empty list instead of clearing
    /// it. Code holding a reference to an old list still sees its old contents.
    /// </summary>
    void resetCounters()
    {
        shapeCounter = 0;
        positionCounter = 0;
        sizeCounter = 0;
        rotationCounter = 0;
        colourCounter = 0;
        setColourCounter = 0; transCounter = 0; fadeInCounter = 0; fadeOutCounter = 0; setPositionCounter = 0;
        rotationPtCounter = 0; repeatCounter = 0;
        shapes = new List<objectShape>();
        cRotation = new List<changeRotation>();
        cColour = new List<changeColour>();
        cSize = new List<changeSize>();
        cPosition = new List<changePosition>();
        sColour = new List<setColour>();
        sPosition = new List<setPosition>();
        sTrans = new List<setTransparency>();
        sFadeIn = new List<setFadeIn>();
        sFadeOut = new List<setFadeOut>();
        sRotationPt=new List<setRotation>();
    }

    /// <summary>
    /// Opens the settings panel for a clicked block and records it as selected. listIndex is not
    /// passed to the panel; it is kept so the delete methods can find the block.
    /// </summary>
    public void showSettings(string type, Transform gameRef, string objReftype, int objRefNum,int listIndex)
    {
        settings.showSettings(type,gameRef,objReftype,objRefNum);
        selectedType =type;
        selectedIndex = listIndex;
    }
    /// <summary>
    /// Clears the selection and hides the panels, but leaves block highlights as they are;
    /// hideAllHighLights turns those off.
    /// </summary>
    public void hideHighLight()
    {
        selectedType = "";
        selectedIndex = -1;
        settings.hideAllSettings();
    }

    public void hideSettingsWindows()
    {
        settings.hideAllSettings();
    }
    /// <summary>
    /// Turns off the highlight on every block of every kind, the repeat loops included.
    /// </summary>
    public void hideAllHighLights()
    {
        for (int i = 0; i < shapes.Count; i++)
        {
            if (shapes[i] != null) { shapes[i].highlightOff(); }
        }
         for (int i = 0; i < cColour.Count; i++)
        {
            if (cColour[i] != null) {cColour[i].highlightOff(); }
        }
         for (int i = 0; i < cRotation.Count; i++)
        {
            if (cRotation[i] != null) { cRotation[i].highlightOff(); }
        }
         for (int i = 0; i < rLoops.Count; i++)
        {
            if (rLoops[i] != null) { rLoops[i].highlightOff(); }
        }
        for (int i = 0; i < cSize.Count; i++)
        {
            if (cSize[i] != null) { cSize[i].highlightOff(); }
        }
      
        for (int i =0;i < cPosition.Count;i++)
        {
            if (cPosition[i] != null) { cPosition[i].highlightOff(); }
        }
      
         for (int i = 0; i < sColour.Count; i++)
        {
            if (sColour[i] != null) { sColour[i].highlightOff(); }
        }
         for (int i = 0; i < sPosition.Count; i++)
        {
            if (sPosition[i] != null) { sPosition[i].highlightOff(); }
        }
         for (int i = 0; i < sTrans.Count; i++)
        {
            if (sTrans[i] != null) { sTrans[i].highlightOff(); }
        }
         for (int i = 0; i < sFadeIn.Count; i++)
        {
            if (sFadeIn[i] != null) { sFadeIn[i].highlightOff(); }
        }
         for (int i = 0; i < sFadeOut.Count; i++)
        {
            if (sFadeOut[i] != null) { sFadeOut[i].highlightOff(); }
        }
         for (int i =0;i < sRotationPt.Count;i++)
        {
            if (sRotationPt[i] != null) { sRotationPt[i].highlightOff(); }
        }
    }
    /// <summary>
    /// Walks the children in sibling order, which is their order on screen, and sets positionInRows
    /// from 1 upward. Each non-shape block is tied to the nearest createShape above it. For
    /// example, with children [loop, shape 2, changeColour listNum 1, shape 1, setTrans listNum 1,
    /// bottom], cColour[0] gets shape 2 and sTrans[0] gets shape 1. Blocks above the first shape
    /// get 0.
    /// </summary>
    public void refreshListIndexes()
    {
        int currentShapeNum =0;
       int elementNum = 0;
        Debug.Log("refreshlistindex");
        foreach (Transform child in transform)
        {
            elementNum++;
            
        
            Debug.Log("currentshapenum:" + currentShapeNum.ToString());
            // Every child, the loop pieces included, must carry codeItemData, or the next read of
            // item throws.
            codeItemData item = child.GetComponent<codeItemData>();
            Debug.Log("code item type:" + item.codeItemType);
            // Types not matched below, such as the loop pieces, only get their row position.
            item.positionInRows = elementNum;
            if (item.codeItemType == "createShape")
            {
                 currentShapeNum = item.shapeNumber;
            }
            else if (item.codeItemType == "changeRotation")
            {
                // listNum - 1 picks the block from its list, so listNum must equal the block's
                // list position + 1.
                cRotation[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
             else if (item.codeItemType == "changeColour")
            {
                cColour[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
             else if (item.codeItemType == "changeSize")
            {
                cSize[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
             else if (item.codeItemType == "changePosition")
            {
                cPosition[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
             else if (item.codeItemType == "setColour")
            {
                sColour[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
             else if (item.codeItemType == "setTrans")
            {
                sTrans[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
             else if (item.codeItemType == "setFadeIn")
            {
                sFadeIn[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
             else if (item.codeItemType == "setFadeOut")
            {
                sFadeOut[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
             else if (item.codeItemType == "setPosition")
            {
                sPosition[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
                Debug.Log("setting for pos in rows:" + elementNum.ToString() + " shape num to " + currentShapeNum.ToString()+" obj.listNum:"+item.listNum.ToString());
            }
             else if (item.codeItemType == "setRotationPoint")
            {
                sRotationPt[item.listNum - 1].setShapeRefNum(currentShapeNum);
                item.shapeNumber = currentShapeNum;
            }
           
        }

    }
    /// <summary>
    /// Adds a shape block as the last item inside the loop and makes it the current object, so
    /// blocks added after it refer to it. The counter is incremented before setProperties, so the
    /// first shape gets 1. fromCode false starts a drag so the user can place the block; loaders
    /// and samples pass true.
    /// </summary>
    public void addShape(bool fromCode=false)
    {

        objectShape block = Instantiate(ItemShape, transform);
       Transform trans=block.GetComponent<Transform>();
         // Moving to the bottom piece's index puts the new block just above it and shifts the
         // bottom piece down one place.
         trans.SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
        shapes.Add(block);
        shapeCounter++;
        block.setProperties(shapeCounter);
        // Later add methods pass these two values to their blocks.
        currentObjectRefNum = shapeCounter;
        currentObjectRefType = "shape";
        Debug.Log("shapes  count:" + shapeCounter.ToString());
        if (fromCode == false) { block.startDrag(); }

        rLoops[0].refereshLoopEdge(transform.childCount);
        // The list is no longer empty, so the empty-list message is hidden.
        sideMenuMessage.SetActive(false);
        Debug.Log("shape z:" + trans.position.z.ToString());
    }

   /// <summary>
   /// Creates the loop's top and bottom pieces as children. The bottom piece becomes the insertion
   /// point for all add methods, and each call replaces it with the newest bottom piece.
   /// </summary>
   public void addRepeat()
     {
        repeatLoop block = Instantiate(repeatBlock, transform);
        repeatBottomController bottomLoop = Instantiate(repeatEnd, transform);
        bottomLoopTransform=bottomLoop.GetComponent<Transform>();
       
        rLoops.Add(block);
        repeatCounter++;
        // The loop is given the current object, which is null and 0 when Start calls this.
        block.setProperties(currentObjectRefType, currentObjectRefNum,repeatCounter,bottomLoop);
    }

    /// <summary>
    /// Adds a colour-change block for the current shape, numbered by its own counter. It follows
    /// the same insert, number, drag and resize steps as addShape but does not change the current
    /// object.
    /// </summary>
    public void addChangeColour(bool fromCode=false)
    {
        changeColour block = Instantiate(changeColBlock, transform);
        // A starting colour is set on the block before setProperties.
        block.colVal = new Color(255, 255, 255, 0);
        block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
       cColour.Add(block);
        colourCounter++;
        block.setProperties(currentObjectRefType, currentObjectRefNum,colourCounter);
        if (fromCode == false) { block.startDrag(); }

        rLoops[0].refereshLoopEdge(transform.childCount);
       
    }
	#region addBlocks
	/// <summary>
	/// Adds a rotation-change block for the current shape. Its random-value list is reset before
	/// the block is placed.
	/// </summary>
	public void addChangeRot(bool fromCode=false)
    {
        changeRotation block = Instantiate(changeRotBlock, transform);
        block.resetRandomValsList();
        block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
        cRotation.Add(block);
        rotationCounter++;
        block.setProperties(currentObjectRefType, currentObjectRefNum, rotationCounter);
        if (fromCode == false) { block.startDrag(); }
        rLoops[0].refereshLoopEdge(transform.childCount);
    }

    /// <summary>
    /// Adds a fade-in block tied to the current shape, using the same pattern.
    /// </summary>
    public void addFadeIn(bool fromCode = false)
    {
        Debug.Log("add fade in");
		setFadeIn block = Instantiate(setFadeInBlock, transform);
		block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
		sFadeIn.Add(block);
        fadeInCounter++;
		block.setProperties(currentObjectRefType,  currentObjectRefNum, fadeInCounter);
		if (fromCode == false) { block.startDrag(); }
		rLoops[0].refereshLoopEdge(transform.childCount);
	}
    /// <summary>
    /// Adds a fade-out block tied to the current shape, using the same pattern.
    /// </summary>
    public void addFadeOut(bool fromCode = false)
    {
		setFadeOut block = Instantiate(setFadeOutBlock, transform);
		block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
		sFadeOut.Add(block);
        fadeOutCounter++;
		block.setProperties(currentObjectRefType,  currentObjectRefNum, fadeOutCounter);
		if (fromCode == false) { block.startDrag(); }
		rLoops[0].refereshLoopEdge(transform.childCount);
	}

    /// <summary>
    /// Adds a set-rotation-point block tied to the current shape.
    /// </summary>
    public void addSetRotPt(bool fromCode = false)
    {
        setRotation block = Instantiate(setRotBlock, transform);
        block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
        sRotationPt.Add(block);
        rotationPtCounter++;
        block.setProperties(currentObjectRefType, currentObjectRefNum, rotationPtCounter);
        if (fromCode == false) { block.startDrag(); }
        rLoops[0].refereshLoopEdge(transform.childCount);
    }
    /// <summary>
    /// Adds a set-position block tied to the current shape.
    /// </summary>
    public void addSetPos(bool fromCode = false)
    {
        Debug.Log("add setpos");
		setPosition block = Instantiate(setPosBlock, transform);
		block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
		sPosition.Add(block);
        setPositionCounter++;
		block.setProperties(currentObjectRefType,  currentObjectRefNum, setPositionCounter);
		if (fromCode == false) { block.startDrag(); }
		rLoops[0].refereshLoopEdge(transform.childCount);
	}
    /// <summary>
    /// Adds a set-transparency block tied to the current shape. deleteSelected later uses this tie
    /// to reset that shape's transparency.
    /// </summary>
    public void addSetTrans(bool fromCode = false)
    {
		setTransparency block = Instantiate(setTransBlock, transform);
		block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
		sTrans.Add(block);
        transCounter++;
		block.setProperties(currentObjectRefType, currentObjectRefNum, transCounter);
		if (fromCode == false) { block.startDrag(); }
		rLoops[0].refereshLoopEdge(transform.childCount);
	}

    /// <summary>
    /// Adds a set-colour block tied to the current shape.
    /// </summary>
    public void addSetColour(bool fromCode = false)
    {
        setColour block = Instantiate(setColBlock, transform);
        block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
        sColour.Add(block);
        setColourCounter++;
        block.setProperties(currentObjectRefType, currentObjectRefNum, setColourCounter);
        if (fromCode == false) { block.startDrag(); }
        rLoops[0].refereshLoopEdge(transform.childCount);
    }

    /// <summary>
    /// Adds a position-change block tied to the current shape.
    /// </summary>
    public void addChangePos(bool fromCode = false)
     {
        changePosition block = Instantiate(changePosBlock, transform);
        block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
        cPosition.Add(block);
        positionCounter++;
        block.setProperties(currentObjectRefType, currentObjectRefNum, positionCounter);
        if (fromCode == false) { block.startDrag(); }
        rLoops[0].refereshLoopEdge(transform.childCount);
    }

    /// <summary>
    /// Adds a size-change block tied to the current shape.
    /// </summary>
    public void addChangeSize(bool fromCode = false)
    {
        changeSize block = Instantiate(changeSizeBlock, transform);
        block.GetComponent<Transform>().SetSiblingIndex(bottomLoopTransform.GetSiblingIndex());
        cSize.Add(block);
        sizeCounter++;
        block.setProperties(currentObjectRefType, currentObjectRefNum, sizeCounter);
        if (fromCode == false) { block.startDrag(); }
        rLoops[0].refereshLoopEdge(transform.childCount);
    }


    #endregion addBlocks

    public void removeItem()
    {

        Destroy(shapes[1]);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

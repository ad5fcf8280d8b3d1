/*
 * Opens the settings panel for a tapped code block and passes the panel's edits back to that
 * block. showSettings must run first, because it stores the block's transform and every setter
 * after it reads that block's changeColour or changeSize component. Only "colour" and "size" fill
 * and show a panel; any other type just hides both panels.
 */
using UnityEngine;

/// <summary>
/// Opens the settings panel that goes with a tapped block and writes the panel's values back into
/// that block. Colour and size blocks have panels; other blocks are only selected.
/// </summary>
public class settingsController : MonoBehaviour
{
    public ColourSettingsController colourSettings;
    public sizeSettingsController sizeSettings;

    Transform block;

    void Start()
    {

    }

    public void showSettings(string type, Transform gameRef, string objReftype, int objRefNum)
    {
        // Both panels are hidden first, so at most one is visible after this call.
        hideAllSettings();
        // Kept so that later setter calls from the panels reach this same block; before any
        // showSettings it is null.
        block = gameRef;
        if (type == "colour")
        {
            changeColour cc = block.GetComponent<changeColour>();
            // The panel receives the block's current values, so it opens showing them.
            colourSettings.setSettingsValues(0, objReftype, objRefNum, cc.getColourType(), cc.getColourVal(), cc.getPaletteVal(), cc.getPaletteOrderType());
            colourSettings.showSettings();
        }
        else if (type == "size")
        {
            changeSize cs = block.GetComponent<changeSize>();
            sizeSettings.setSettingsValues(cs.changeSizeWidth, cs.changeSizeHeight, objReftype, objRefNum, cs.getRndVal1(), cs.getRndVal2(), cs.getRndVal3(), cs.getRndVal4(), cs.randomTypeW, cs.randomTypeH);
            sizeSettings.showSettings();
        }
    }

    public void hideAllSettings()
    {
        colourSettings.hideSettings();
        sizeSettings.hideSettings();
    }

    public void setChangeColour(string t, Color c, int p, bool r, string pord, int palLen)
    {
        block.GetComponent<changeColour>().setChangeColour(t, c, p, r, pord, palLen);
    }

    /// <summary>
    /// The random types for width and height are written straight to changeSize's fields, with no
    /// method on changeSize in between.
    /// </summary>
    public void setSizeRndWH(string w, string h)
    {
        changeSize cs = block.GetComponent<changeSize>();
        cs.randomTypeW = w;
        cs.randomTypeH = h;
    }

    public void setSizeWidthVals(float v1, float v2)
    {
        block.GetComponent<changeSize>().setRndValsWidth(v1, v2);
    }

    public void setSizeHeightVals(float v3, float v4)
    {
        block.GetComponent<changeSize>().setRndValsHeight(v3, v4);
    }

    public void setChangeSize(float w, float h)
    {
        block.GetComponent<changeSize>().setChangeSize(w, h);
    }

    public int getPaletteLength(int palNum)
    {
        return colourSettings.getPalleteLength(palNum);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

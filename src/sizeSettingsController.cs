/*
 * Edits a width and a height for an object and passes them to settingsController when the user
 * confirms. Each dimension is either a fixed value or, when its mode string is "range", a start
 * and end pair typed into its own fields. Tick objects and range panels show which mode is on.
 * setSettingsValues fills the UI from stored values, and the toggle and step methods change it. ok
 * then parses the fields, sends the modes, ranges and size to the controller, and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class sizeSettingsController : MonoBehaviour
{
    //shape
    public int currentShape;

    public float widthVal;
    public float heightVal;
    public GameObject settings;
    public InputField sizeInputW;
    public InputField sizeInputH;

    public settingsController controller;

    public Text propName;
    public GameObject tick1;
    public GameObject tick2;
    public GameObject randomWidthValues;
    public GameObject randomHeightValues;
    public InputField rndWidthStartVal;
    public InputField rndWidthEndVal;
    public InputField rndHeightStartVal;
    public InputField rndHeightEndVal;


    /// <summary>
    /// Holds the mode for each dimension. "range" means the size comes from the start and end
    /// fields, and any other value is treated as a fixed size.
    /// </summary>
    string rndWidth = "none";
    string rndHeight = "none";
    void Start()
    {
        settings.SetActive(false);
        tick1.SetActive(false);
        tick2.SetActive(false);
        randomWidthValues.SetActive(false);
        randomHeightValues.SetActive(false);
        // Sets the default range bounds of 20 to 200. These show if range mode is switched on
        // before setSettingsValues has filled the fields.
        rndWidthStartVal.text = "" + 20;
        rndWidthEndVal.text = "" + 200;
        rndHeightStartVal.text = "" + 20;
        rndHeightEndVal.text = "" + 200;
    }

    public void setSettingsValues(float w, float h, string objReftype, int objRefNum, float rndWVal1, float rndWVal2, float rndHVal1, float rndHVal2, string rndW, string rndH)
    {
        // Hides both range UIs first, so a reused panel shows range controls only when this
        // object's mode is "range".
        tick1.SetActive(false);
        tick2.SetActive(false);
        randomWidthValues.SetActive(false);
        randomHeightValues.SetActive(false);

        rndWidth = rndW;
        rndHeight = rndH;

        widthVal = w;

        sizeInputW.text = "" + widthVal;
        if(rndWidth == "range")
        {
            tick1.SetActive(true);
            // In range mode the fixed-size field is blanked. For example, w=50 with rndW "range"
            // shows an empty width field and the bounds rndWVal1 to rndWVal2.
            sizeInputW.text = "";
            randomWidthValues.SetActive(true);
            rndWidthStartVal.text = "" + rndWVal1;
            rndWidthEndVal.text = "" + rndWVal2;
        }

        heightVal = h;
        sizeInputH.text = "" + heightVal;

        if(rndHeight == "range")
        {
            tick2.SetActive(true);
            sizeInputH.text = "";
            randomHeightValues.SetActive(true);
            rndHeightStartVal.text = "" + rndHVal1;
            rndHeightEndVal.text = "" + rndHVal2;
        }

        propName.text = objReftype + " " + objRefNum;
    }
    public void ok()
    {
        // A failed parse, including the blank field left by range mode, sets the value to 0. So in
        // range mode the size sent below is 0.
        float.TryParse(sizeInputW.text, out widthVal);
        float.TryParse(sizeInputH.text, out heightVal);

        // Bounds are sent only for the dimensions in range mode. The modes and the size are sent
        // in every case.
        if (rndWidth == "range")
        {
            float rndVal1, rndVal2;
            float.TryParse(rndWidthStartVal.text, out rndVal1);
            float.TryParse(rndWidthEndVal.text, out rndVal2);
            controller.setSizeWidthVals(rndVal1, rndVal2);
        }
        if (rndHeight == "range")
        {
            float rndVal1, rndVal2;
            float.TryParse(rndHeightStartVal.text, out rndVal1);
            float.TryParse(rndHeightEndVal.text, out rndVal2);
            controller.setSizeHeightVals(rndVal1, rndVal2);
        }
        controller.setSizeRndWH(rndWidth, rndHeight);
        controller.setChangeSize(widthVal, heightVal);
        hideSettings();
    }
    public void setRandomWidth()
    {
        // Turning range off resets the width to 0 and writes "0" to the field. Turning it on
        // clears the field but keeps widthVal until ok parses the field again.
        if(rndWidth == "range")
        {
            tick1.SetActive(false);
            widthVal = 0;
            rndWidth = "none";

            sizeInputW.text = "0";
            randomWidthValues.SetActive(false);
        }
        else
        {
            tick1.SetActive(true);
            rndWidth = "range";

            sizeInputW.text = "";
            randomWidthValues.SetActive(true);
        }
        
    }
    public void setRandomHeight()
    {
        if (rndHeight == "range")
        {
            tick2.SetActive(false);

            heightVal = 0;
            rndHeight = "none";
            sizeInputH.text = "0";
            randomHeightValues.SetActive(false);
        }
        else
        {
            tick2.SetActive(true);

            rndHeight = "range";

            sizeInputH.text = "";
            randomHeightValues.SetActive(true);
        }

    }


    /// <summary>
    /// Changes the width, despite the name, and writes the stepped value back to the field for ok
    /// to parse.
    /// </summary>
    public void increaseHval()
    {
        checkIfRandomOnW();
        widthVal++;
        sizeInputW.text = "" + widthVal;
    }
    public void decreaseHval()
    {
        checkIfRandomOnW();
        widthVal--;
        sizeInputW.text = "" + widthVal;
    }
    /// <summary>
    /// These are the height versions of the width steppers above.
    /// </summary>
    public void increaseVval()
    {
        checkIfRandomOnH();
        heightVal++;
        sizeInputH.text = "" + heightVal;
    }
    public void decreaseVval()
    {
        checkIfRandomOnH();
        heightVal--;
        sizeInputH.text = "" + heightVal;
    }
    /// <summary>
    /// Takes the width out of range mode and zeroes it, so a step from there gives 1 or -1 and ok
    /// sends the stepped width.
    /// </summary>
    void checkIfRandomOnW()
    {
        if(rndWidth == "range")
        {
            tick1.SetActive(false);
            widthVal = 0;
            rndWidth = "none";
            randomWidthValues.SetActive(false);
        }
    }
    void checkIfRandomOnH()
    {
        if (rndHeight == "range")
        {
            tick2.SetActive(false);
            heightVal = 0;
            rndHeight = "none";
            randomHeightValues.SetActive(false);
        }
    }
    public void hideSettings()
    {
        settings.SetActive(false);
    }
    public void showSettings()
    {
        settings.SetActive(true);
    }
    void Update()
    {
        
    }
}

/*
 * Runs a per-shape colour settings panel that holds 44 named hex palettes, previews the chosen
 * palette as swatches, and sends the chosen colour settings to settingsController.
 * setSettingsValues loads a shape's stored mode, colour, palette and order into the toggles,
 * colour picker and preview. The user then changes them through the toggles, the picker, or
 * palette grid items that call selectPalette. ok reads the toggle groups and picker back and sends
 * mode, colour, palette index, order and a step count to controller.setChangeColour. Start must
 * run first, because it builds the palettes list that setPalette, ok, getPalleteLength and
 * getPaletteColour all index into.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class ColourSettingsController : MonoBehaviour
{
    public int currentShape;
    public float currentCol;
    /// <summary>
    /// Index into palettes that ok sends on and uses for the step count; selectPalette and
    /// setSettingsValues set it.
    /// </summary>
    public int currentPalette;

    public GameObject settings;
    /// <summary>
    /// Mode toggles that ok reads: the active toggle's GameObject name picks random, fixed or
    /// palette.
    /// </summary>
    public ToggleGroup tgroup;
    /// <summary>
    /// Order toggles that ok reads: a toggle named "order2" means ordered, anything else random.
    /// </summary>
    public ToggleGroup tgroup2;
    public settingsController controller;
    public Text propName;
    public ColorPicker colPicker;
    public GameObject colourWindow;

    public GameObject palletesWindow;

    public GameObject randomToggle;
    public GameObject fixedToggle;
    public GameObject paletteToggle;

    public GameObject paletteRandomToggle;
    public GameObject paletteOrderToggle;

    /// <summary>
    /// Preview swatches, which need at least 16 entries because setPalette clears indices 0 to 15
    /// unconditionally.
    /// </summary>
    public Image[] colourImages;

    

    /// <summary>
    /// One of "random", "fixed" or "palette", matched by exact string in setSettingsValues and ok.
    /// </summary>
    private string type = "random";
    private Color fixedColour;
    private string paletteOrder = "random";



    /// <summary>
    /// Mirrors whether palletesWindow is active, so showPalettes can flip it on each call.
    /// </summary>
    private bool palletesVisible;

    

    /// <summary>
    /// Each entry holds a display name at index 0 followed by hex colours without '#'; an entry's
    /// position in the list is its palette id.
    /// </summary>
    public List<string[]> palettes;

    /// <summary>
    /// palette1 has a name plus six colours, so Length is 7 and its usable colour indices are 1 to
    /// 6.
    /// </summary>
    string[] palette1 = new string[] {"bright", "00ff00", "003399", "ffff00", "00ffff", "ff00ff",  "ff0000" };
    string[] palette2 = new string[] { "red-blue-yellow", "AB1F23", "045AA1", "D6BD2F" };
    string[] palette3 = new string[] { "warm", "430f43", "472561", "205973", "248077", "2d9a77", "5ec688", "aae68f", "64154d", "8e184b", "ba3155", "d9505e", "e3744f", "f29e64", "ffc477", "ffdd96", "fff4b0", "c22e35", "d24f38", "df6939", "ed9b4a" };
    string[] palette4 = new string[] { "greyscale", "101010", "303030", "4c4c4c", "6d6d6d", "919191", "aeaeae", "cecece", "f2f2f2" };
    string[] palette5 = new string[] { "blues", "20284e", "2c4a78", "3875a1", "8bcadd", "d6e1e9", "a7bcc9", "738d9d" };
    string[] palette6 = new string[] { "reds", "8A0000", "BB1100", "D51E00", "FF5024" };
    string[] palette7 = new string[] { "greens", "023600", "247A00", "3AA700", "64FB00" };
    string[] palette8 = new string[] { "yellows", "FFFF00", "FFFF48", "FFFF77", "FFFFA2" };
    string[] palette9 = new string[] { "oranges", "ed7014", "fa8128", "fcae1e", "ed820e" };
    string[] palette10 = new string[] { "pinks", "ffc0cb", "f7accf", "ff92a5", "fc74fd", "ff69b4", "fc0fc0" };
    string[] palette11 = new string[] { "purples", "a32cc4", "710193", "e39ff6", "b65fcf", "9867c5", "a45ee5" };
    string[] palette12 = new string[] { "cyans", "006d65", "00918f", "00a6a7", "00bcc0", "00ccd3", "00d5d6" };
    string[] palette13 = new string[] { "black & white", "000000",  "FFFFFF" };
    string[] palette14 = new string[] { "blue & yellow", "005BBB",  "FFD500" };
    string[] palette15 = new string[] { "red & white & blue", "BF0B30", "FFFFFF", "002768" };
    string[] palette16 = new string[] { "simple grey", "525252", "686868", "7e7e7e", "939393" };
    string[] palette17 = new string[] { "shades of white", "FFFFF0", "FFFAF0", "F5F5F5", "F8F8FF" };
    string[] palette18 = new string[] { "moavey", "FFCCB2", "FFB4A2", "E5989B", "B5838D", "6D6875" };
    string[] palette19 = new string[] { "candy", "ee6055", "60d394", "aaf683", "ffd97d", "ff9b85" };
    string[] palette20 = new string[] { "afternoon", "264653", "2a9d8f", "e9c46a", "f4a261", "e76f51" };
    string[] palette21 = new string[] { "golden", "ff7b00", "ff8800", "ff9500", "ffa200", "ffaa00", "ffb700", "ffc300", "ffd000", "ffdd00", "ffea00" };
    string[] palette22 = new string[] { "baby", "cdb4db", "ffc8dd", "ffafcc", "bde0fe", "a2d2ff" };
    string[] palette23 = new string[] { "Klien blues", "1C3C84", "1B4089", "1C428E", "1D3F8B", "1B3275", "1C357B" };
    string[] palette24 = new string[] { "big city nights", "141621", "1A1C2C", "22243F", "2D2D45", "0C0F17", "DCD3EE", "FFE572", "EEAB1A", "954C5F", "1A1A1B" };
    string[] palette25 = new string[] { "river", "d9ed92", "b5e48c", "99d98c", "76c893", "52b69a", "34a0a4", "168aad", "1a759f", "1e6091", "184e77" };
    string[] palette26 = new string[] { "balloons", "ffbe0b", "fb5607", "ff006e", "8338ec", "3a86ff" };
    string[] palette27 = new string[] { "sugar", "ff595e", "ffca3a", "8ac926", "1982c4", "6a4c93" };
    string[] palette28 = new string[] { "rosewood", "250902", "38040e", "640d14", "800e13", "ad2831" };
    string[] palette29 = new string[] { "cafe", "7B7853", "6E75A3", "526EC6", "576F83", "95873F", "3D4771", "4D6C46", "59503F", "E2C331", "322C22", "696B4C", "8E5B4A", "AA8565", "BDAA80", "816E63", "A6886C" };
    string[] palette30 = new string[] { "mars", "C38D61", "BD865B", "CB9162", "9D6741", "94623E", "996540" };
    string[] palette31 = new string[] { "bricks", "000000", "656766", "678297", "a0a09e", "f4f4f4", "fff579", "fecd04", "fbab18", "f57c1f", "dd1a22", "7e131b", "b61c7e", "e95ea2", "f6accd", "bca5cf", "9575b4", "4b2f93", "00395e", "006cb7", "489ecf", "00a3da", "00bed4", "78bfe9", "c0e4da", "cce098", "9ac93b", "70947a", "818352", "00b04e", "009247", "004b2d", "ddc48e", "fdc39e", "de8b5f", "ae7446", "957e5f", "a55321", "6a2e14", "3a180e", "e4edce", "42433e", "c39738", "878c8f" };
    string[] palette32 = new string[] { "lisa", "83915A", "82864D", "687045", "5B543E", "605C3F", "95713D", "63472A", "5B5F42", "797551", "503634", "4F332C", "6B4F33", "3A2926", "2A1C27", "4C383C", "0C0626", "241323", "4F2D24", "23111A", "0E0719", "1E1023" };
    string[] palette33 = new string[] { "marilyn", "48C3B2", "B7C237", "87BD61", "2DB3AD", "67A15D", "E2B383", "E5B457", "619E59", "4B9B6D", "C99193", "70563E", "31896B", "0FB1A3", "545048", "1A534B", "12AA9C" };
    string[] palette34 = new string[] { "gameboy", "0F380E", "30622F", "8AAC0F", "9BBB0E" };
    string[] palette35 = new string[] { "provence", "52271D", "672520", "77464A", "7D5D6E", "936667", "8C5C34", "8E8838", "A57F5D", "D1A84A", "F5CCA2", "B3BEEF", "9589AE", "8E8393" };
    string[] palette36 = new string[] { "paris", "1B5578", "384E5C", "37687F", "5C6873", "5E767E", "808D88", "D98350", "B4A18A", "8B8B67", "3E4C1B", "2D3F1C" };
    string[] palette37 = new string[] { "monte", "9A2100", "B67961", "B52E00", "8D685D", "7E8990", "9894B4", "876F77", "B0A063", "DDD076", "7C7769", "562613", "C75F15", "9A443B" };
    string[] palette38 = new string[] { "ground", "477a1e", "70b237", "8fca5c", "61371f", "854F2B", "c28340" };
    string[] palette39 = new string[] { "c64", "000000", "626262", "898989", "adadad", "ffffff", "9f4e44", "cb7e75", "6d5412", "a1683c", "c9d487", "9ae29b", "5cab5e", "6abfc6", "887ecb", "50459b", "a057a3" };
    string[] palette40 = new string[] { "speccy", "000000", "0022c7", "002bfb", "d62816", "ff331c", "d433c7", "ff40fc", "00c525", "00f92f", "00c7c9", "00fbfe", "ccc82a", "fffc36", "cacaca", "ffffff" };
    string[] palette41 = new string[] { "apple", "000000", "515c16", "843d52", "ea7d27", "514888", "e85def", "f5b7c9", "006752", "00c82c", "919191", "c9d199", "00a6f0", "98dbc9", "c8c1f7", "ffffff" };
    string[] palette42 = new string[] { "orange fade", "E68D39", "F2B84D", "FED353", "E5E2B5", "D8D4A7", "E6E5B7" };
    string[] palette43 = new string[] { "early 2000s", "0182D3", "CE2403", "FDEC44", "E67D00", "1D8A63", "FEFD93" };
    string[] palette44 = new string[] { "brush", "A11202", "F68C02", "FBB505", "FFED53", "DFA805", "948625", "423E0F", "1A0C03" };
    

    // Start is called before the first frame update
    void Start()
    {
        settings.SetActive(false);
        fixedColour = new Color(255, 255, 255,0);

        palletesWindow.SetActive(false);

        hideColourWindow();

        //add palettes to list
        palettes = new List<string[]>();
        // The order of these Adds fixes the ids: palette1 is id 0 and palette44 is id 43.
        palettes.Add(palette1);
        palettes.Add(palette2);
        palettes.Add(palette3);
        palettes.Add(palette4);
        palettes.Add(palette5);
        palettes.Add(palette6);
        palettes.Add(palette7);
        palettes.Add(palette8);
        palettes.Add(palette9);
        palettes.Add(palette10);

        palettes.Add(palette11);
        palettes.Add(palette12);
        palettes.Add(palette13);
        palettes.Add(palette14);
        palettes.Add(palette15);
        palettes.Add(palette16);
        palettes.Add(palette17);
        palettes.Add(palette18);
        palettes.Add(palette19);
        palettes.Add(palette20);

        palettes.Add(palette21);
        palettes.Add(palette22);
        palettes.Add(palette23);
        palettes.Add(palette24);
        palettes.Add(palette25);
        palettes.Add(palette26);
        palettes.Add(palette27);
        palettes.Add(palette28);
        palettes.Add(palette29);
        palettes.Add(palette30);

        palettes.Add(palette31);
        palettes.Add(palette32);
        palettes.Add(palette33);
        palettes.Add(palette34);
        palettes.Add(palette35);
        palettes.Add(palette36);
        palettes.Add(palette37);
        palettes.Add(palette38);
        palettes.Add(palette39);
        palettes.Add(palette40);

        palettes.Add(palette41);
        palettes.Add(palette42);
        palettes.Add(palette43);
        palettes.Add(palette44);

        // Fills the preview with palette 0 so the swatches are not left empty before a shape is
        // loaded.
        setPalette(0);

        // hideColourWindow just switched fixedToggle on, so random is switched on afterwards to
        // make it the starting mode.
        randomToggle.GetComponent<Toggle>().isOn = true;
        paletteRandomToggle.GetComponent<Toggle>().isOn = true;


    }

    public void showPalettes()
    {
        // Each call flips the window between shown and hidden; selectPalette depends on this to
        // close the window after a pick.
        if (!palletesVisible)
        {
            palletesWindow.SetActive(true);
            palletesVisible = true;
        }
        else
        {
            palletesWindow.SetActive(false);
            palletesVisible = false;
        }
    }
    public void hideSettings()
    {
        settings.SetActive(false);
    }


    //function for showing the settings panel as well as setting the type and colour currently set for that shape
    public void setSettingsValues(int col, string objReftype, int objRefNum, string cType, Color cval, int palNum, string palOrder)
    {
        currentCol = col;
        propName.text = objReftype+" " + objRefNum;
        // Random is switched on first as the fallback, so a cType other than "fixed" or "palette"
        // leaves the panel in random mode.
        randomToggle.GetComponent<Toggle>().isOn = true;
        type = cType;

        if (type == "fixed")
        {
            fixedToggle.GetComponent<Toggle>().isOn = true;
        }else if(type == "palette")
        {
            paletteToggle.GetComponent<Toggle>().isOn = true;
        }

        paletteOrder = palOrder;

        // Same fallback for order: random stays on unless palOrder is exactly "order".
        paletteRandomToggle.GetComponent<Toggle>().isOn = true;

        if (paletteOrder == "order")
        {
            paletteOrderToggle.GetComponent<Toggle>().isOn = true;
        }


        fixedColour = cval;

        // The picker is loaded with the stored colour, so ok sends that colour back unchanged if
        // the user does not edit it.
        colPicker.color = cval;
        currentPalette = palNum;
        setPalette(palNum);
    }


    public void selectPalette(int palNum)
    {
        // Called from a palette grid item while the palettes window is open, so this toggle call
        // closes it.
        showPalettes();
        setPalette(palNum);
        currentPalette = palNum;
        // Choosing a palette also switches the mode to palette, so the next ok sends "palette".
        paletteToggle.GetComponent<Toggle>().isOn = true;
    }

    public void showSettings()
    {
        settings.SetActive(true);
    }
    public void showColourWindow()
    {
        colourWindow.SetActive(true);
    }

    public void hideColourWindow()
    {
        colourWindow.SetActive(false);
        // Closing the picker switches to fixed mode, so the picked colour is the one used.
        fixedToggle.GetComponent<Toggle>().isOn = true;
    }

    public void ok()
    {
        // Expects one toggle in each group to be on; activeToggle is null if none is.
        Toggle activeToggle = tgroup.ActiveToggles().FirstOrDefault();

        //get the active toogle from the shapes tab
        type = "random";
        if (activeToggle.gameObject.name == "fixed"){
            type = "fixed";
        }else if (activeToggle.gameObject.name == "palette")
        {
            type = "palette";
        }

        //get the active toogle from the palette tag
        Toggle activePaletteToggle = tgroup2.ActiveToggles().FirstOrDefault();
        paletteOrder = "random";
        if (activePaletteToggle.gameObject.name == "order2")
        {
            paletteOrder = "order";
        }

        Debug.Log("pal order:" + paletteOrder);

        //set the fixed colour
        Color col = colPicker.color;

        //set the max steps for colour order
        int stepVal = 3;
        // Random order sends a step count of 3; ordered mode sends the palette's array length,
        // which includes the name entry. For example, palette2 gives 4.
        if (paletteOrder == "order")
        {
            stepVal = palettes[currentPalette].Length;
        }

        //send info to the settins controller
        controller.setChangeColour(type, col, currentPalette, true, paletteOrder, stepVal);
        hideSettings();
    }

    public int getPalleteLength(int palNum)
    {
        // The count includes the name at index 0, so palette13 returns 3 but holds only two
        // colours.
        return palettes[palNum].Length;
    }

    public void setPalette(int idNum)
    {
        Debug.Log("set palette:" + idNum);
        
        // Makes every swatch transparent first, so swatches left over from a longer palette do not
        // stay visible.
        for (int i = 0; i < 16; i++)
        {
            colourImages[i].color = new Color(255, 255, 255, 0);
        }
        

        int listLen = palettes[idNum].Length;

        // Caps the length at 16, so at most 15 colours are shown once the name entry is skipped.
        if (listLen > 16)
        {
            listLen = 16;
        }

        // Index i+1 skips the name. palette1 (Length 7) fills swatches 0 to 5, and palette31
        // (capped to 16) fills swatches 0 to 14.
        for (int i = 0; i < listLen-1; i++)
        {
            setPaletteIcon(i, palettes[idNum][i+1]);
        }

    }


    void setPaletteIcon(int id, string colour)
    {

        Color cTest;

        // If a hex string fails to parse, the swatch stays transparent from the clearing pass.
        if (ColorUtility.TryParseHtmlString("#"+colour, out cTest))
        {
            colourImages[id].color = cTest;
        }
    }

    public Color getPaletteColour(int palNum, string orderType, int palPos)
    {
        Color cTest;
        int palLen = palettes[palNum].Length;

        string colHex = "#FFFFFF";
        // Random mode draws an index from 1 to palLen-1, because Random.Range with int arguments
        // excludes the upper bound and index 0 is the name. Ordered mode uses palPos directly, so
        // callers must pass 1 to Length-1.
        if (orderType == "random")
        {
            //random
            int rNum = UnityEngine.Random.Range(1, palLen);
            colHex = "#"+palettes[palNum][rNum];
        }else
        {
            //order
            colHex = "#" + palettes[palNum][palPos];
        }


        ColorUtility.TryParseHtmlString(colHex, out cTest);

        return cTest;
    }

    

    // Update is called once per frame
    void Update()
    {
        
    }
}

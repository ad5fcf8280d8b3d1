using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One tile in the palette grid. It previews palette idNum and reports clicks back to the colour
/// settings controller.
/// </summary>
public class PaletteController : MonoBehaviour, IPointerDownHandler
{
    public int idNum;
    public Button btn;
    public GameObject gameObj;

    public Image[] colourImages;
    public Text palName;

    public Image dots;

    public ColourSettingsController colController;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    //set the palette title and colours using the array from colour setting controller
    public void setPalette()
    {

        
        for (int i = 0; i < 16; i++)
        {
            colourImages[i].color = new Color(255, 255, 255, 0);
        }

        //set the title
        palName.text = colController.palettes[idNum][0];


        int listLen = colController.palettes[idNum].Length;

        // The dots marker stays hidden unless the palette has more than 15 colours, which is the
        // number the 16-entry cap leaves room for after the name.
        dots.color = new Color(255, 255, 255, 0);

        if (listLen > 16)
        {
            listLen = 16;
            dots.color = new Color(255, 255, 255, 1);
        }

        for (int i = 0; i < listLen - 1; i++)
        {
            setPaletteIcon(i, colController.palettes[idNum][i + 1]);
        }
    }


    //function for setting the color of each small circle in the palette
    void setPaletteIcon(int id, string colour)
    {

        Color cTest;

        if (ColorUtility.TryParseHtmlString("#" + colour, out cTest))
        {
            colourImages[id].color = cTest;
        }
    }

    /// <summary>
    /// Routes a press to the same path as selectPalette.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        selectPalette();
    }
    public void selectPalette(){

        colController.selectPalette(idNum);
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}

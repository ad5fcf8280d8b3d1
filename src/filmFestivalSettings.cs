using UnityEngine;
using UnityEngine.UI;

using NativeGalleryNamespace;




/// <summary>
/// Slideshow options panel: seconds shown per plan and whether to show title cards.
/// </summary>
public class filmFestivalSettings : MonoBehaviour
{
    string wait = "3";
    public InputField waitTime;

    bool showTitles = false;
    public GameObject blueTick;

    public GameObject pauseMenu;

    public UIController uiCont;

    public GameObject desktopOnly;

    // Start is called before the first frame update
    void Start()
    {

        waitTime.text = wait;

        blueTick.SetActive(false);

        pauseMenu.SetActive(false);

        desktopOnly.SetActive(false);
        



    }

    public void hidePauseMenu()
    {
        pauseMenu.SetActive(false);
    }

    /// <summary>
    /// An empty field or text that does not parse gives the 3 second default.
    /// </summary>
    public float getWaitTime()
    {
        float x = 3;
        if (!float.TryParse(waitTime.text, out x))
        {
            x = 3;
        }
        return x;
    }

    public void showPauseMenu()
    {
        pauseMenu.SetActive(true);
    }

    public void changeCustomFolder()
    {

    }

    /// <summary>
    /// Toggles title cards; the tick mirrors the state, which starts off.
    /// </summary>
    public void changeShowTitles()
    {
        if (showTitles)
        {
            showTitles = false;
        }
        else
        {
            showTitles = true;
        }

        blueTick.SetActive(showTitles);
    }

    public bool getShowTitles()
    {
        return showTitles;
    }






    // Update is called once per frame
    void Update()
    {

    }
}

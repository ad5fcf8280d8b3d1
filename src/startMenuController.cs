/*
 * Drives the start menu. menu1 picks starter or standard mode, and menu2 picks one of three
 * templates. Picking a template stores the mode and the template number on
 * gameStatsController.Instance, then loads the "loading" scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class startMenuController : MonoBehaviour
{
    public GameObject menu1;
    public GameObject menu2;

    public bool isIOS;
    public GameObject closeBtn;

    /// <summary>
    /// Template number sent with the load. It stays 1 unless a template method sets it.
    /// </summary>
    int templateNum = 1;

    bool starterMode = false;

    AsyncOperation async;

    void Start()
    {
        menu2.SetActive(false);
        menu1.SetActive(true);

        // isIOS hides the close button that calls closeApplicationDo.
        if(isIOS)
        {
            closeBtn.SetActive(false);
        }
    }
    public void backToMenu1()
    {
        menu2.SetActive(false);
        menu1.SetActive(true);
    }

    public void selectStartMode()
    {
        menu2.SetActive(true);
        menu1.SetActive(false);

        starterMode = true;
    }
    public void selectStandardMode()
    {
        menu2.SetActive(true);
        menu1.SetActive(false);

        starterMode = false;
    }
    public void selectTemplate1()
    {
        templateNum = 1;
        loadNextScene();
    }
    public void selectTemplate2()
    {
        templateNum = 2;
        loadNextScene();
    }
    public void selectTemplate3()
    {
        templateNum = 3;
        loadNextScene();
    }
    public void closeApplicationDo()
    {
        Application.Quit();
    }
    void loadNextScene()
    {
        // The mode chosen in menu1 and the template number are handed over just before the load
        // starts.
        gameStatsController.Instance.starterMode = starterMode;
        gameStatsController.Instance.templateNum = templateNum;

        async = SceneManager.LoadSceneAsync("loading");
    }

    void Update()
    {
        
    }
}

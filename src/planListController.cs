using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The side panel of saved plans. Each plan is an entry; choosing one opens a popup whose load
/// button loads that plan.
/// </summary>
public class planListController : MonoBehaviour
{
    public GameObject entryTemplate;
    public Transform entries;
    public GameObject popup;
    public Text popupName;
    public displayLoop gameLoop;

    string selectedPlan;

    void Start()
    {

    }

    /// <summary>
    /// The plans are the .xml files in persistentDataPath, named without the extension.
    /// </summary>
    public List<string> getPlanListFileNames()
    {
        List<string> names = new List<string>();
        if (Directory.Exists(Application.persistentDataPath))
        {
            foreach (string file in Directory.GetFiles(Application.persistentDataPath, "*.xml"))
            {
                names.Add(Path.GetFileNameWithoutExtension(file));
            }
        }
        names.Sort();
        return names;
    }

    public void show()
    {
        foreach (Transform child in entries)
        {
            Destroy(child.gameObject);
        }
        foreach (string planName in getPlanListFileNames())
        {
            GameObject entry = Instantiate(entryTemplate, entries);
            entry.GetComponent<Text>().text = planName;
            entry.GetComponent<Button>().onClick.AddListener(() => choosePlan(planName));
        }
        popupHide();
        gameObject.SetActive(true);
    }

    public void choosePlan(string planName)
    {
        selectedPlan = planName;
        popupName.text = planName;
        popup.SetActive(true);
    }

    public void loadPlan()
    {
        popupHide();
        gameLoop.loadPlan(selectedPlan);
    }

    public void popupHide()
    {
        popup.SetActive(false);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public bool isVisible()
    {
        return gameObject.activeSelf;
    }

    // Update is called once per frame
    void Update()
    {

    }
}

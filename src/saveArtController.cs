using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The save panel: the plan's title and artist. Saving writes the plan under its title and closes
/// the panel.
/// </summary>
public class saveArtController : MonoBehaviour
{
    public InputField artTitle;
    public InputField artAuthor;
    public displayLoop gameLoop;

    void Start()
    {

    }

    public string getArtTitle()
    {
        return artTitle.text;
    }

    public string getArtAuthor()
    {
        return artAuthor.text;
    }

    public void setNameArtist(string title, string artist)
    {
        artTitle.text = title;
        artAuthor.text = artist;
    }

    public void resetName()
    {
        setNameArtist("", "");
    }

    public void save()
    {
        gameLoop.saveCodeDataDo(artTitle.text, artAuthor.text);
        gameObject.SetActive(false);
    }

    public void cancel()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

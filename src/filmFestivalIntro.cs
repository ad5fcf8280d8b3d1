/*
 * Shows a plan's title card before the slideshow plays it: the loop sets the text and starts the
 * fade-in, and endAnimation hides the card and hands control back to the loop.
 */
using UnityEngine;
using UnityEngine.UI;

public class filmFestivalIntro : MonoBehaviour
{
    public Text artName;
    public GameObject introDisplay;
    public displayLoop gameLoop;
    private Animator anim;

    void Start()
    {
        introDisplay.SetActive(false);
        anim = GetComponent<Animator>();
    }

    public void setTitle(string s, string a)
    {
        // Two lines, such as "Title\nby Author".
        artName.text = s + "\nby " + a;
    }

    public void playAnimation()
    {
        introDisplay.SetActive(true);
        anim.Play("filmfestivalFadeIn");
    }

    public void endAnimation()
    {
        introDisplay.SetActive(false);
        gameLoop.endFilmFestivalIntroAnim();
    }


    // Update is called once per frame
    void Update()
    {

    }
}

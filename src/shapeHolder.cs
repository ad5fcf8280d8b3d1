using UnityEngine;

/// <summary>
/// Holds one drawn shape for displayLoop. The shape is a child, so moving it inside the holder
/// changes the point the holder rotates around. Fades run here frame by frame on the shape's alpha.
/// </summary>
public class shapeHolder : MonoBehaviour
{
    public GameObject shape;
    public GameObject gameObjectRef;

    bool fadingIn;
    bool fadingOut;
    float fadeTime;
    float waitTime;
    float elapsed;
    float shownAlpha;

    void Start()
    {

    }

    /// <summary>
    /// Stops any fade; the shape keeps the alpha it has.
    /// </summary>
    public void reset()
    {
        fadingIn = false;
        fadingOut = false;
    }

    /// <summary>
    /// The alpha runs from 0 up to the shape's current alpha over the given seconds.
    /// </summary>
    public void setFadeIn(float seconds)
    {
        shownAlpha = shape.GetComponent<Renderer>().material.color.a;
        fadeTime = seconds;
        elapsed = 0;
        fadingIn = true;
        fadingOut = false;
        setAlpha(0);
    }

    /// <summary>
    /// After wait seconds the alpha runs from the shape's current alpha down to 0 over the given
    /// seconds.
    /// </summary>
    public void setFadeOut(float seconds, float wait)
    {
        shownAlpha = shape.GetComponent<Renderer>().material.color.a;
        fadeTime = seconds;
        waitTime = wait;
        elapsed = 0;
        fadingOut = true;
        fadingIn = false;
    }

    void setAlpha(float a)
    {
        Material mat = shape.GetComponent<Renderer>().material;
        Color c = mat.color;
        mat.color = new Color(c.r, c.g, c.b, a);
    }

    // Update is called once per frame
    void Update()
    {
        if (!fadingIn && !fadingOut)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (fadingIn)
        {
            float part = fadeTime > 0 ? elapsed / fadeTime : 1;
            if (part >= 1)
            {
                part = 1;
                fadingIn = false;
            }
            setAlpha(shownAlpha * part);
        }
        else if (elapsed >= waitTime)
        {
            float part = fadeTime > 0 ? (elapsed - waitTime) / fadeTime : 1;
            if (part >= 1)
            {
                part = 1;
                fadingOut = false;
            }
            setAlpha(shownAlpha * (1 - part));
        }
    }
}

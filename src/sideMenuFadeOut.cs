using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Needs a raycast-target graphic on this object and an EventSystem in the scene, or presses never
/// arrive.
/// </summary>
public class sideMenuFadeOut : MonoBehaviour, IPointerDownHandler
{

    public listController listCont;

    // Start is called before the first frame update
    void Start()
    {
      
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Runs on press rather than release, so each touch adds exactly one fade-out step.
        listCont.addFadeOut(false);
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}

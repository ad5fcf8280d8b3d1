using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class sideMenuRotation : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// Must be assigned in the Inspector; a null reference throws on the first press.
    /// </summary>
    public listController listCont;

    // Start is called before the first frame update
    void Start()
    {
      
    }
    /// <summary>
    /// Fires on press, not release, so each touch adds one rotate step.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        listCont.addChangeRot(false);
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}

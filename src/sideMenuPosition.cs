using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class sideMenuPosition : MonoBehaviour, IPointerDownHandler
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
    /// Fires on pointer down, so dragging off the button afterwards still adds the move step.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        listCont.addChangePos(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

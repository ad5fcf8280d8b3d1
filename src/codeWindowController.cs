/*
 * Creates a copy of the item prefab for each addItem call and places it in the scroll view, each
 * new copy 40 units below the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class codeWindowController : MonoBehaviour
{

    public GameObject ItemGameObject;
    public GameObject ScrollViewGameObject;
    public int counter;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void addItem()
    {
        GameObject newItem = Instantiate<GameObject>(ItemGameObject);
        Debug.Log("here");
        if (ScrollViewGameObject != null)
        {
            Debug.Log("here2");
            newItem.transform.position = new Vector3(0, counter, 0);
            counter = counter - 40;
            // Passing false keeps (0, counter, 0) as the local position under the scroll view;
            // with no scroll view the copy stays unparented and counter is unchanged.
            newItem.transform.SetParent(ScrollViewGameObject.transform, false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;

/// <summary>
/// Moves a newly added block with the pointer while the mouse button is held, then drops it into
/// the row under the pointer, inside the loop, and renumbers the list.
/// </summary>
public class DragController : MonoBehaviour
{
    public listController list;
    /// <summary>
    /// Height of one row of the code list; row 0 starts at the list's own position.
    /// </summary>
    public float rowHeight = 40;

    bool dragging;

    void Start()
    {

    }

    public void dragFromList()
    {
        dragging = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!dragging)
        {
            return;
        }
        if (Input.GetMouseButton(0))
        {
            transform.position = Input.mousePosition;
            return;
        }
        dragging = false;
        // The repeat block is the first row and the bottom marker the last, so the block stays
        // between them.
        int row = (int)((list.transform.position.y - Input.mousePosition.y) / rowHeight);
        row = Mathf.Clamp(row, 1, list.transform.childCount - 2);
        transform.SetSiblingIndex(row);
        list.refreshListIndexes();
    }
}

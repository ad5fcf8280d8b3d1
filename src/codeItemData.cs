using UnityEngine;

/// <summary>
/// Per-block data: listNum is the block's index in the list, and shapeNumber is the shape it
/// targets.
/// </summary>
public class codeItemData : MonoBehaviour
{
    public string codeItemType;
    public int shapeNumber;
    public int listNum;
    /// <summary>
    /// -1 marks that no row has been assigned yet.
    /// </summary>
    public int positionInRows = -1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

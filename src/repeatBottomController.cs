using UnityEngine;

/// <summary>
/// The bottom marker of the repeat loop; new blocks are inserted just above it.
/// </summary>
public class repeatBottomController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

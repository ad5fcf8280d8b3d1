using UnityEngine;

public class PopulatePaletteGrid : MonoBehaviour
{
    public PaletteController prefab;
    public ColourSettingsController colCont;
    public int numberToCreate;
    public Sprite[] imageArray;



    // Start is called before the first frame update
    void Start()
    {
        Populate();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Configures the prefab itself before cloning it, so each copy carries that iteration's idNum
    /// and colours. numberToCreate must not exceed the number of palettes in colCont.
    /// </summary>
    void Populate()
    {

        //add items to grid
        for (int i = 0; i < numberToCreate; i++)
        {
            prefab.idNum = i;
            prefab.colController= colCont;
            prefab.setPalette();
            Instantiate(prefab.gameObj, transform);
        }
    }
}

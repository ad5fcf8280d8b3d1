using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The repeat block that holds the code list: it runs the blocks loopMax times (-1 until stopped),
/// and its edge graphic is stretched down to the bottom marker.
/// </summary>
public class repeatLoop : MonoBehaviour, IPointerDownHandler
{
    public listController list;

    public codeItemData itemData;
    public int loopMax = 250;
    public GameObject loopEdge;
    public GameObject highlightEdge;

    public Text displayedVal;

    int objectRefNum;
    string objectRefType;
    repeatBottomController loopBottom;

    void Start()
    {
        highlightEdge.SetActive(false);
        displayedVal.text = loopMax.ToString();
    }
    public void setProperties(string type, int val, int count, repeatBottomController bottom)
    {
        objectRefNum = val;
        objectRefType = type;
        itemData.listNum = count;
        loopBottom = bottom;
    }
    public int getLoopMax()
    {
        return loopMax;
    }
    public void setLoopMax(int num)
    {
        loopMax = num;
        displayedVal.text = loopMax.ToString();
    }
    public void refereshLoopEdge(float rows)
    {
        loopEdge.transform.localScale = new Vector3(1, rows, 1);
    }

    public void highlightOff()
    {
        highlightEdge.SetActive(false);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        list.hideAllHighLights();
        highlightEdge.SetActive(true);
        list.showSettings("repeat", transform, objectRefType, objectRefNum, itemData.listNum);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

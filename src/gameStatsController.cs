using UnityEngine;

/// <summary>
/// Carries the start menu's choices into the editor scene. One instance is kept across scene
/// loads; a later copy removes itself.
/// </summary>
public class gameStatsController : MonoBehaviour
{
    public static gameStatsController Instance;

    public bool starterMode;
    /// <summary>
    /// 0 until a template is picked.
    /// </summary>
    public int templateNum;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}

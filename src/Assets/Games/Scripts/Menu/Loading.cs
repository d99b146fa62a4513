using UnityEngine;

/// <summary>
/// The loading scene's script: opens the scene that GlobeData.nextScene names (0 menu, 1 the match, 2 the batter challenge).
/// </summary>
public class Loading : MonoBehaviour
{
    private static readonly string[] sceneNames = { "menu", "main", "challenge" };

    void Start()
    {
        // nextScene indexes sceneNames directly; values outside 0–2 throw.
        Application.LoadLevel(sceneNames[GlobeData.nextScene]);
    }
}

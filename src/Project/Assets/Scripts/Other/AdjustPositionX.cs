using UnityEngine;

/// <summary>
/// Keeps a popup at full scale and its x position in proportion to the screen's width (laid out for 800 wide).
/// </summary>
public class AdjustPositionX : MonoBehaviour
{
    private float layoutX;
    private bool measured;

    public void Awake()
    {
        if (!measured)
        {
            layoutX = transform.localPosition.x;
            measured = true;
        }
        transform.localScale = Vector3.one;
        Vector3 pos = transform.localPosition;
        pos.x = layoutX * GlobalScrInfo.screenWidthFit;
        transform.localPosition = pos;
    }
}

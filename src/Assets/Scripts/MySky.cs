/*
 * Scrolls the main texture offset of this object's shared material along X, Y or both. Start
 * caches the material, and OnEnable records a real-time timestamp. Each Update then adds speed
 * times the real seconds since the previous frame to the chosen axis. When an axis passes +1 or
 * -1, it is pulled back by one, which keeps the offset small.
 */
using UnityEngine;
public enum UVDirection
{
    X, Y, XY
}
public class MySky : MonoBehaviour {
    public UVDirection uvDirection;
    public float xSpeed;
    public float ySpeed;
    /// <summary>
    /// This is the shared material, so every renderer using it scrolls together.
    /// </summary>
    private Material materail;
    private float preRealTime;
    // Use this for initialization
    void Start()
    {
        materail = renderer.sharedMaterial;
    }
    void OnEnable()
    {
        // Resets the timestamp so that time spent disabled is not applied as one large jump when
        // Update resumes. Unity calls OnEnable before Start, so the timestamp is set before the
        // first Update.
        preRealTime = Time.realtimeSinceStartup;
    }
    // Update is called once per frame
    void Update()
    {
        // Uses real time rather than Time.deltaTime, so scrolling continues even when
        // Time.timeScale is 0.
        float delta = Time.realtimeSinceStartup - preRealTime;
        preRealTime = Time.realtimeSinceStartup;
        switch (uvDirection)
        {
            case UVDirection.X:
                {
                    // For example, offset 0.98 with xSpeed 0.5 and delta 0.1 gives 1.03, which
                    // wraps to 0.03. With a repeating texture, the two offsets look the same.
                    float valueX = materail.mainTextureOffset.x + xSpeed * delta;
                    if (valueX > 1.0f)
                    {
                        valueX -= 1;
                    }
                    else if (valueX < -1.0f)
                    {
                        valueX += 1;
                    }
                    materail.mainTextureOffset = new Vector2(valueX, materail.mainTextureOffset.y);
                }
                break;
            case UVDirection.Y:
                {
                    float valueY = materail.mainTextureOffset.y + ySpeed * delta;
                    if (valueY > 1.0f)
                    {
                        valueY -= 1;
                    }
                    else if (valueY < -1.0f)
                    {
                        valueY += 1;
                    }
                    materail.mainTextureOffset = new Vector2(materail.mainTextureOffset.x, valueY);
                }
                break;
            case UVDirection.XY:
                {
                    float valueX = materail.mainTextureOffset.x + xSpeed * delta;
                    if (valueX > 1.0f)
                    {
                        valueX -= 1;
                    }
                    else if (valueX < -1.0f)
                    {
                        valueX += 1;
                    }
                    float valueY = materail.mainTextureOffset.y + ySpeed * delta;
                    if (valueY > 1.0f)
                    {
                        valueY -= 1;
                    }
                    else if (valueY < -1.0f)
                    {
                        valueY += 1;
                    }
                    materail.mainTextureOffset = new Vector2(valueX, valueY);
                }
                break;
        }
    }
}

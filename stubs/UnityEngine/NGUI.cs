// Stand-in for the NGUI 3.x UI kit (global namespace). Widgets keep the text, sprites, sizes and colours set on them
// and draw nothing. Tweeners run for their duration (so the screens that wait on them move on) and then stop;
// SpringPosition places its target at once. UICamera reports no touch.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    float rectAlpha = 1f;
    public virtual float alpha { get { return rectAlpha; } set { rectAlpha = value; } }

    public void SetAnchor(Transform t)
    {
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
    }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public virtual Texture mainTexture { get; set; }

    public void SetDimensions(int w, int h) { width = w; height = h; }
    public virtual void MakePixelPerfect() { }
    public void SetDirty() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public abstract class UIBasicSprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName = "";
}

public class UITexture : UIBasicSprite { }

public class UIPanel : UIRect
{
    public void SetDirty() { }
}

public class UIWidgetContainer : MonoBehaviour { }
public class UIButtonColor : UIWidgetContainer { }
public class UIButton : UIButtonColor
{
    public string normalSprite = "";
}

public class UIProgressBar : UIWidgetContainer { }
public class UIScrollBar : UIProgressBar
{
    public float barSize;
    public float scrollValue;
}

public class UIPopupList : UIWidgetContainer
{
    public string value = "";
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;

    float elapsed;
    bool forward = true;

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void ResetToBeginning() { elapsed = 0f; Sample(forward ? 0f : 1f, false); }
    public void Reset() { ResetToBeginning(); }
    /// <summary>
    /// Empty in this stub, so no tweener ever changes position, scale, alpha or rotation. In NGUI,
    /// Sample applies the tweened value for the given factor.
    /// </summary>
    public void Sample(float factor, bool isFinished) { }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (style == Style.Once && elapsed >= delay + duration)
        {
            Sample(forward ? 1f : 0f, true);
            elapsed = 0f;
            enabled = false;
        }
    }
}

public class TweenPosition : UITweener { }
public class TweenScale : UITweener { }
public class TweenAlpha : UITweener { }
public class TweenRotation : UITweener { }

public class UIAnchor : MonoBehaviour
{
    public void Awake() { }
    public void Start() { }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    public static Camera currentCamera { get { return null; } }
    public static int currentTouchID { get { return -1; } }
    public static MouseOrTouch currentTouch { get { return new MouseOrTouch(); } }
    public static Vector2 lastTouchPosition { get { return Vector2.zero; } }
}

public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength;
    public bool ignoreTimeScale;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        // This stub moves the object to pos at once. NGUI's SpringPosition leaves the position
        // alone here and eases the object toward the target over later frames.
        go.transform.localPosition = pos;
        sp.enabled = true;
        return sp;
    }
}

public class UIForwardEvents : MonoBehaviour
{
    public GameObject target;
}

// Stand-in for the NGUI plug-in: rects, widgets, labels and sprites with the members this project
// calls. A widget is a centred rectangle of width x height pixels; nothing is drawn. Not NGUI's
// code; see README.md.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = (int)absolute;
        }
    }

    public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public Color color { get; set; } = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { var c = color; c.a = value; color = c; }
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            float x = width / 2f, y = height / 2f;
            return new[]
            {
                transform.TransformPoint(new Vector3(-x, -y)), transform.TransformPoint(new Vector3(-x, y)),
                transform.TransformPoint(new Vector3(x, y)), transform.TransformPoint(new Vector3(x, -y))
            };
        }
    }

    /// <summary>A right anchor moves the right edge to the target's, keeping the left edge.</summary>
    protected void Update()
    {
        if (rightAnchor.target == null)
            return;
        var target = rightAnchor.target.GetComponent<UIWidget>();
        var corners = worldCorners;
        float targetLeft = rightAnchor.target.position.x, targetRight = targetLeft;
        if (target != null)
        {
            targetLeft = target.worldCorners[0].x;
            targetRight = target.worldCorners[2].x;
        }
        var right = targetLeft + (targetRight - targetLeft) * rightAnchor.relative + rightAnchor.absolute * transform.lossyScale.x;
        var newWidth = Mathf.RoundToInt((right - corners[0].x) / transform.lossyScale.x);
        if (newWidth == width)
            return;
        var position = transform.localPosition;
        position.x += (newWidth - width) / 2f * transform.localScale.x;
        transform.localPosition = position;
        width = newWidth;
    }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = string.Empty;

    /// <summary>Shows the value of the progress bar or slider that is firing as a whole percent.</summary>
    public void SetCurrentPercent()
    {
        if (UIProgressBar.current != null)
            text = Mathf.RoundToInt(UIProgressBar.current.value * 100) + "%";
    }
}

public class UISprite : UIWidget
{
}

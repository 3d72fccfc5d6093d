// Stand-in for the NGUI plug-in: event delegates, buttons, toggles, progress bars and sliders,
// popup lists, event listeners and tables, with the members this project calls. StandIn.Tap sends
// them OnPress and OnClick as NGUI's UICamera would. Not NGUI's code; see README.md.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;
    private readonly MonoBehaviour target;
    private readonly string methodName;

    public EventDelegate(Callback call) { callback = call; }

    /// <summary>Binds a method by name, as a prefab does.</summary>
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (callback != null)
            callback();
        else if (target)
            StandIn.Call(target, methodName);
    }

    /// <summary>A callback may clear the list; the loop stops there.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
            list[i].Execute();
    }
}

/// <summary>Shows defaultColor, or disabledColor while disabled, on its widget.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color hover;
    public Color pressed;
    private Color normal = Color.white;
    private Color disabled = Color.white;
    private bool buttonEnabled = true;

    public Color defaultColor
    {
        get { return normal; }
        set { normal = value; ShowColor(); }
    }

    public Color disabledColor
    {
        get { return disabled; }
        set { disabled = value; ShowColor(); }
    }

    public bool isEnabled
    {
        get { return buttonEnabled; }
        set { buttonEnabled = value; ShowColor(); }
    }

    private void ShowColor()
    {
        var widget = GetComponentInChildren<UIWidget>();
        if (widget != null)
            widget.color = buttonEnabled ? normal : disabled;
    }

    private void OnClick()
    {
        if (isEnabled)
            EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private bool state;

    public bool value
    {
        get { return state; }
        set
        {
            if (state == value)
                return;
            state = value;
            EventDelegate.Execute(onChange);
        }
    }

    private void OnClick()
    {
        if (enabled)
            value = !value;
    }
}

/// <summary>
/// value runs from 0 to 1, snapped to numberOfSteps; the foreground widget shows that share of the
/// bar's own widget. onChange runs on each change and once in Start, with current set to this bar.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public UIWidget foregroundWidget;
    public int numberOfSteps;
    private float position = 1;

    public float value
    {
        get { return position; }
        set
        {
            var v = Mathf.Clamp01(value);
            if (numberOfSteps > 1)
                v = Mathf.RoundToInt(v * (numberOfSteps - 1)) / (float)(numberOfSteps - 1);
            if (v == position)
                return;
            position = v;
            ForceUpdate();
            Changed();
        }
    }

    public void ForceUpdate()
    {
        var track = GetComponent<UIWidget>();
        if (foregroundWidget != null && track != null)
            foregroundWidget.width = Mathf.RoundToInt(track.width * position);
    }

    private void Start() => Changed();

    private void Changed()
    {
        var outer = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = outer;
    }
}

public class UISlider : UIProgressBar
{
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public bool isOpen;
    private string selected;

    public string value
    {
        get { return selected; }
        set
        {
            if (selected == value)
                return;
            selected = value;
            EventDelegate.Execute(onChange);
        }
    }

    public void Close() => isOpen = false;

    private void OnClick() => isOpen = true;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();

    private void OnClick() => onClick?.Invoke(gameObject);

    private void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
}

/// <summary>
/// Reposition lays the active children out in their order, row by row in a grid of columns
/// (0: one row), each cell as wide as its column's widest child and as high as its row's highest,
/// with padding around each cell, from the table's origin to the right and down.
/// </summary>
public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding;

    public void Reposition()
    {
        var cells = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf)
                cells.Add(transform.GetChild(i));
        int cols = columns > 0 ? columns : System.Math.Max(cells.Count, 1);
        var widths = new float[cols];
        var heights = new float[(cells.Count + cols - 1) / cols];
        for (int i = 0; i < cells.Count; i++)
        {
            var size = SizeOf(cells[i]);
            widths[i % cols] = System.Math.Max(widths[i % cols], size.x);
            heights[i / cols] = System.Math.Max(heights[i / cols], size.y);
        }
        float y = 0;
        for (int row = 0; row < heights.Length; row++)
        {
            float x = 0;
            for (int col = 0; col < cols && row * cols + col < cells.Count; col++)
            {
                var cell = cells[row * cols + col];
                var size = SizeOf(cell);
                cell.localPosition = new Vector3(x + padding.x + size.x / 2, y - padding.y - size.y / 2, cell.localPosition.z);
                x += widths[col] + 2 * padding.x;
            }
            y -= heights[row] + 2 * padding.y;
        }
    }

    private static Vector2 SizeOf(Transform cell)
    {
        var widget = cell.GetComponent<UIWidget>() ?? cell.gameObject.GetComponentInChildren<UIWidget>();
        return widget == null ? new Vector2(0, 0) : new Vector2(widget.width * cell.localScale.x, widget.height * cell.localScale.y);
    }
}

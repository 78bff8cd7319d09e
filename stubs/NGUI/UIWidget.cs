// Stand-in for NGUI's UIWidget (replacement written for this project).
using UnityEngine;

/// <summary>
/// Base of the drawn widgets: keeps their size and tint; nothing is drawn.
/// </summary>
public class UIWidget : MonoBehaviour
{
    [SerializeField]
    private int _width = 100;
    [SerializeField]
    private int _height = 100;
    [SerializeField]
    private Color _color = Color.white;

    public int width
    {
        get { return _width; }
        set { _width = value; }
    }

    public int height
    {
        get { return _height; }
        set { _height = value; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }
}

// Stand-in for NGUI's UILabel (replacement written for this project).
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField]
    private string _text = "";
    [SerializeField]
    private int _fontSize;
    [SerializeField]
    private UIFont _bitmapFont;

    public string text
    {
        get { return _text; }
        set { _text = value; }
    }

    public int fontSize
    {
        get { return _fontSize; }
        set { _fontSize = value; }
    }

    public UIFont bitmapFont
    {
        get { return _bitmapFont; }
        set { _bitmapFont = value; }
    }
}

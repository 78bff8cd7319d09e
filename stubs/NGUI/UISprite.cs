// Stand-in for NGUI's UISprite (replacement written for this project).
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField]
    private string _spriteName;

    public string spriteName
    {
        get { return _spriteName; }
        set { _spriteName = value; }
    }
}

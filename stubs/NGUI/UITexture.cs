// Stand-in for NGUI's UITexture (replacement written for this project).
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField]
    private Texture _mainTexture;

    public Texture mainTexture
    {
        get { return _mainTexture; }
        set { _mainTexture = value; }
    }
}

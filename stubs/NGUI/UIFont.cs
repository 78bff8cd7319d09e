// Stand-in for NGUI's UIFont (replacement written for this project): a font labels can refer to.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}

// Stand-in for NGUI's NGUITools (replacement written for this project).
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// Clones prefab under parent at the parent's origin with unit scale, active; the clone keeps
    /// the name Instantiate gives it.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var child = (GameObject)Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
        child.SetActive(true);
        return child;
    }
}

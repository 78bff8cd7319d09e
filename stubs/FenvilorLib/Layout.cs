// Replaces the maker's framework: list layout (stand-in written for this project).
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Layout
{
    /// <summary>Stacks the active children in a column from y = 0 down, each by its BoxCollider height (else Spacing).</summary>
    public class UIList : MonoBehaviour
    {
        public float Spacing;

        private void Update()
        {
            var y = 0f;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                child.localPosition = new Vector3(0, y, child.localPosition.z);
                var box = child.GetComponent<BoxCollider>();
                y -= box != null ? box.size.y : Spacing;
            }
        }
    }
}

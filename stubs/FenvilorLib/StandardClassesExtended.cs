// Replaces the maker's framework: extensions of standard classes (stand-in written for this project).
using System.Collections.Generic;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.StandardClassesExtended
{
    public static class ListExtensions
    {
        /// <summary>Shuffles in place (Fisher-Yates with UnityEngine.Random).</summary>
        public static void Shuffle<T>(this List<T> list)
        {
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = Random.Range(0, i + 1);
                var item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }
    }
}

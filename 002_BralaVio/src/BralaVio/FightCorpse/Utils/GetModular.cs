using System.Collections.Generic;
using UnityEngine;

namespace BralaVio.FightCorpse.Utils
{
    /// <summary>
    /// Finds the parts of a window by name. Inactive descendants are searched too.
    /// </summary>
    public static class GetModular
    {
        /// <summary>
        /// Appends each descendant of root whose name is in names, in tree order.
        /// </summary>
        public static void GetTransformInChild(Transform root, List<string> names, List<Transform> found)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                Transform child = root.GetChild(i);
                if (names.Contains(child.name))
                {
                    found.Add(child);
                }
                GetTransformInChild(child, names, found);
            }
        }

        /// <summary>
        /// Appends the TweenPosition of each descendant of root whose name is in names.
        /// </summary>
        public static void GetTweenPosInChild(Transform root, List<string> names, List<TweenPosition> found)
        {
            List<Transform> transforms = new List<Transform>();
            GetTransformInChild(root, names, transforms);
            foreach (Transform tran in transforms)
            {
                TweenPosition tween = tran.GetComponent<TweenPosition>();
                if (tween != null)
                {
                    found.Add(tween);
                }
            }
        }
    }
}

/*
 * Shows a floating text tip. Each call adds a new FontTip under the HUD root, then moves it 100
 * units up while it fades to transparent, and destroys it afterwards.
 */
using UnityEngine;
using BrateLix.Resources;

namespace BrateLix.HUD
{
    /// <summary>
    /// Floating tips: each rises and fades out, then is removed.
    /// </summary>
    public class FontTipsManager
    {
        /// <summary>
        /// Used for the rise, the fade and the destroy delay alike, so all three end together.
        /// </summary>
        private const float TIP_TIME = 1.5f;

        private static readonly FontTipsManager _instance = new FontTipsManager();
        public static FontTipsManager Instance
        {
            get { return _instance; }
        }

        public void ShowTip(string msg)
        {
            // HUDManager.mRoot is read directly here, so HUDManager.Instance must already have
            // been read to create the root.
            GameObject tip = NGUITools.AddChild(HUDManager.mRoot.gameObject, ResourcesManager.Instance.LoadGameObject(ResourcesManager.HUD_Prefab_Path + "/FontTip"));
            tip.name = "FontTip";
            tip.transform.FindChild("labMessage").GetComponent<UILabel>().text = msg;
            NGUITools.BringForward(tip);
            TweenPosition.Begin(tip, TIP_TIME, tip.transform.localPosition + new Vector3(0, 100, 0));
            TweenAlpha.Begin(tip, TIP_TIME, 0f);
            Object.Destroy(tip, TIP_TIME);
        }
    }
}

using UnityEngine;
using BrateLix.Scene.Characters;

namespace BrateLix.HUD.Windows
{
    /// <summary>
    /// The name and bar over a character's head (the root of the HeadTitle prefab). The bar shows
    /// hp, or the progress of a collection; an hp bar hides itself again after a while when its
    /// owner's autoHiddenbooldbar is set.
    /// </summary>
    public class CharacterHeadHUD : MonoBehaviour
    {
        private const float HIDE_TIME = 3f;

        public UILabel labName;
        public UISlider progressBar;

        private Character _owner;

        /// <summary>
        /// Shows the owner's name; the bar starts hidden.
        /// </summary>
        public Character Owner
        {
            set
            {
                _owner = value;
                labName.text = _owner.NickName;
                ShowProgressBar(false, false);
            }
        }

        /// <summary>
        /// 0 to 1.
        /// </summary>
        public float Progress
        {
            set { progressBar.value = value; }
        }

        public void ShowProgressBar(bool isShow, bool isCollect)
        {
            CancelInvoke("HideProgressBar");
            progressBar.gameObject.SetActive(isShow);
            if (isShow && !isCollect && _owner != null && _owner.autoHiddenbooldbar)
            {
                Invoke("HideProgressBar", HIDE_TIME);
            }
        }

        private void HideProgressBar()
        {
            progressBar.gameObject.SetActive(false);
        }
    }
}

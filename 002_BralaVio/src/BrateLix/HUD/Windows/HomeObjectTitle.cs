/*
 * Title window whose isNotice setter shows the notice object and turns the TweenScale pulse on or
 * off. It becomes fully transparent at once on awake, then 0.3 seconds after start fades to full
 * opacity over one second.
 */
using UnityEngine;

namespace BrateLix.HUD.Windows
{
    public class HomeObjectTitle : BaseWindow
    {
        public UILabel txtTitle;
        public GameObject noticeGo;

        public HomeObjectTitle()
        {

        }

        private bool _isNotice = false;
        [HideInInspector]
        public bool isNotice
        {
            get
            {
                return _isNotice;
            }
            set
            {
                _isNotice = value;
                noticeGo.SetActive(_isNotice);
                // The title object must carry a TweenScale component, or this line throws.
                GetComponent<TweenScale>().enabled = _isNotice;
            }
        }
        public override void OnAwake()
        {
            TweenAlpha.Begin(gameObject, 0.0f, 0.0f);
            base.OnAwake();
        }

        public override void OnStart()
        {
            // Applies any flag that was set before start to the notice object.
            noticeGo.SetActive(_isNotice);
            base.OnStart();
            Invoke("AlphaShow", 0.3f);
        }

        void AlphaShow()
        {
            TweenAlpha.Begin(gameObject, 1.0f, 1.0f);
        }
    }
}

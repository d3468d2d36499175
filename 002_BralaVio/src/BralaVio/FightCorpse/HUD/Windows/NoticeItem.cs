/*
 * Holds a flag whose setter shows or hides noticeGo, so the dot always matches the flag; noticeGo
 * must be assigned before isNotice is written.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// The red dot on a button.
    /// </summary>
    public class NoticeItem : MonoBehaviour
    {
        public GameObject noticeGo;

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
            }
        }
    }
}

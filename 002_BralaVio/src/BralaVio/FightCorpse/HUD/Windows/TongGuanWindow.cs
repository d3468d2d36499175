/*
 * Types out a localized message one character every 0.1 seconds once the window's show animation
 * ends, playing a sound per step. Clicking the window closes it once the message is almost fully
 * shown. Closing stops the typing, opens FightOverPanel with resultData and then closes this
 * window, so resultData must be set before the close.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BralaVio.FightCorpse.Scene;
using BrateLix.Scene;
using BrateLix.Scene.Task;
using BralaVio.FightCorpse.Common;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.Audio;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class TongGuanWindow : BaseWindow
    {
        public UILabel labMessage;
        
        private string strMsg;
        /// <summary>
        /// Number of characters revealed so far; it starts at one.
        /// </summary>
        private int curIndex = 1;
        [HideInInspector]
        public SCMD15305 resultData;

        public override void OnAwake()
        {
            strMsg = LanguageManager.Instance.GetValueByKey("TONGGUAN_TEXT");
            labMessage.text = string.Empty;
            gameObject.AddComponent<UIEventListener>();
            base.OnAwake();
        }
        public override void OnShowAnimationEnd()
        {
            base.OnShowAnimationEnd();
            ShowText();
        }
        private void ShowText()
        {
            // With "abc" the calls show "a", "ab" and "abc", and click-to-close is enabled when
            // curIndex reaches 3, right after "ab" is shown. An empty message shows nothing and
            // enables closing at once.
            if (strMsg.Length >= curIndex)
            {
                labMessage.text = strMsg.Substring(0, curIndex);
                curIndex++;
                Invoke("ShowText", 0.1f);
                AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(SoundsName.KFJS_INTO), gameObject);
            }
            if (strMsg.Length <= curIndex)
            {
                gameObject.GetComponent<UIEventListener>().onClick = OnClose;
            }
        }

        public override void OnClose(GameObject button)
        {
            // Pending steps are cancelled so ShowText does not run on a closing window.
            CancelInvoke("ShowText");
            GameObject win = SceneManager.Instance.CurrentSence.ShowWindow("FightOverPanel");
            win.GetComponent<FightOverPanel>().ShowResult(resultData);
            base.OnClose(button);
        }
    }
}

/*
 * Builds a settings panel that shows localized labels and an about text, and lets the player
 * switch background music and sound effects on and off. Initialize fills in the text and hides the
 * more-games and exit buttons. It then attaches one shared click handler to the two sound buttons
 * and calls OnSetting, so each button's ON and OFF children match the sound manager's current stop
 * flags. Clicks are told apart by the clicked object's name.
 */
using UnityEngine;
using System;
using BrateLix.Resources;
using BrateLix.Net;
using BrateLix.Scene;
using BrateLix.Scene.VO;
using BralaVio.FightCorpse.Scene;
using BrateLix.HUD.Windows;
using BrateLix.Net.Command;
using BrateLix.Scene.Skill;
using BralaVio.FightCorpse.Utils;
using BrateLix.Scene.Characters;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.Common;

namespace BralaVio.FightCorpse.HUD.Windows
{
    //=======设置窗口
    public class SettingWindow : BaseWindow
    {
        public UILabel labMail;
        // 背景音乐开关
        public UIButton btnBGMusic;
        //音效开关
        public UIButton btnMusic;
        // 更多游戏按钮
        public GameObject btnMore;
        // 退出游戏按钮
        public GameObject btnExit;
        public GameObject ZCM;
        public UILabel ZCML;

        public override void Initialize()
        {
            this.transform.FindChild("Anchor/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_13");
            this.transform.FindChild("Anchor/Label1").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_14");
            this.transform.FindChild("Anchor/Label2").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_15");

            btnMore.SetActive(false);
            btnExit.SetActive(false);
            base.Initialize();
            string data = string.Empty;

            // The about text uses a pipe as a line break and may also contain the two characters
            // backslash and n. Both become line breaks, so A, a pipe, B, backslash-n and C shows
            // as three lines.
            data = SDK.Reference.GiftManager.Instance.GetAbout().Replace("|", "\n");
            data = data.Replace("\\n", System.Environment.NewLine);
            labMail.text = data;

            // Both buttons share OnClickButton, which matches on GameObject name, so the scene
            // objects must keep the names btnBGMusic and btnMusic.
            this.btnBGMusic.gameObject.AddComponent<UIEventListener>().onClick = OnClickButton;
            this.btnMusic.gameObject.AddComponent<UIEventListener>().onClick = OnClickButton;
            OnSetting();
        }

        private void OnClickButton(GameObject button)
        {
            if (button.name == "btnBGMusic")
            {
                //改变游戏背景音乐开关
                Welrinex.GameBase.SDK.SoundGlobalManager.Instance.StartUpBg(!Welrinex.GameBase.SDK.SoundManager.Instance.StopBg);
                // The stop flag is read again after the call, so ON and OFF show the state the
                // sound manager reports rather than an assumed toggle, and exactly one of the two
                // is active.
                btnBGMusic.transform.FindChild("ON").gameObject.SetActive(!Welrinex.GameBase.SDK.SoundManager.Instance.StopBg);
                btnBGMusic.transform.FindChild("OFF").gameObject.SetActive(Welrinex.GameBase.SDK.SoundManager.Instance.StopBg);
            }
            else if (button.name == "btnMusic")
            {
                // 改变游戏音效开关
                Welrinex.GameBase.SDK.SoundGlobalManager.Instance.StartUpEffect(!Welrinex.GameBase.SDK.SoundManager.Instance.StopEffect);
                btnMusic.transform.FindChild("ON").gameObject.SetActive(!Welrinex.GameBase.SDK.SoundManager.Instance.StopEffect);
                btnMusic.transform.FindChild("OFF").gameObject.SetActive(Welrinex.GameBase.SDK.SoundManager.Instance.StopEffect);
            }
            else if (button.name == "btnMore")
            {
                SDK.Pay.PayManager.Instance.MoreGame();
            }
            else if (button.name == "btnExit")
            {  //退出按钮
                SDK.Pay.PayManager.Instance.OnExit();
            }
        }

        /// <summary>
        /// Hides ZCM and syncs both toggles with the current stop flags. It runs once at the end of
        /// Initialize, after the click handlers are attached.
        /// </summary>
        private void OnSetting()
        {
            ZCM.SetActive(false);
            btnBGMusic.transform.FindChild("ON").gameObject.SetActive(!Welrinex.GameBase.SDK.SoundManager.Instance.StopBg);
            btnBGMusic.transform.FindChild("OFF").gameObject.SetActive(Welrinex.GameBase.SDK.SoundManager.Instance.StopBg);
            btnMusic.transform.FindChild("ON").gameObject.SetActive(!Welrinex.GameBase.SDK.SoundManager.Instance.StopEffect);
            btnMusic.transform.FindChild("OFF").gameObject.SetActive(Welrinex.GameBase.SDK.SoundManager.Instance.StopEffect);
        }
    }
}

/*
 * Shows two timed overlays: a blood screen chosen by num against total that fades over 2 s, and a
 * kill-count box whose timer bar shrinks to zero width over the configured killTime. Each Show
 * call first cancels its pending hide and resets the visuals, so repeated calls restart instead of
 * stacking.
 */
using System;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Global;
using BrateLix.HUD.Windows;
namespace BralaVio.FightCorpse.HUD.Windows
{
    public class KillBoldPanel : BaseWindow
    {
        public UISprite sprBlod;
        public UILabel labKill;
        public UISprite sprtime;
        public GameObject killBox;

        private Vector3 timeEndScale;
        private float time;

        void Awake()
        {
            sprBlod.gameObject.SetActive(false);
            killBox.SetActive(false);
            // The bar's end scale is its starting scale with x set to 0.
            timeEndScale = sprtime.transform.localScale;
            timeEndScale.x = 0f;
            time = Coefficient.Instance.GetCfct("killTime");
        }
        public void ShowBlod(int num, int total)
        {
            StopBlod();
            // The thresholds are truncated to int, e.g. with total 10, num 8 to 10 gives
            // bloodscreen01, 4 to 7 gives 02, and 3 or less gives 03.
            if (((int)(total * 0.7f)) < num)//大于0.7
            {
                sprBlod.spriteName = "bloodscreen01";
            }
            else if (((int)(total * 0.7f)) >= num && num > ((int)(total * 0.3f)))//0.3~0.7
            {
                sprBlod.spriteName = "bloodscreen02";
            }
            else
            {
                sprBlod.spriteName = "bloodscreen03";
            }
            sprBlod.gameObject.SetActive(true);
            TweenAlpha.Begin(sprBlod.gameObject, 2.0f, 0);
            Invoke("HideBlod", 2.0f);
        }
        public void ShowKill(int num)
        {
            StopSkill();
            // The bar is reset to full before the shrink begins.
            sprtime.transform.localScale = Vector3.one;
            labKill.text = LanguageManager.Instance.GetValueByKey("maxkill").Replace("%num%", num.ToString());
            killBox.SetActive(true);
            Invoke("HideSkill", time);
            iTween.ScaleTo(sprtime.gameObject, timeEndScale, time);
        }

        private void HideBlod()
        {
            StopBlod();
            sprBlod.gameObject.SetActive(false);
        }
        private void HideSkill()
        {
            StopSkill();
            killBox.SetActive(false);
        }

        private void StopBlod()
        {
            sprBlod.alpha = 1;
            CancelInvoke("HideBlod");
        }
        private void StopSkill()
        {
            iTween.Stop(sprtime.gameObject);
            CancelInvoke("HideSkill");
        }
    }
}

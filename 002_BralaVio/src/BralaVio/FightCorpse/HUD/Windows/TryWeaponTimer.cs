/*
 * Counts down fifteen seconds on a label and slider, one step per second, and turns the label red
 * below ten. At zero it asks the current scene to CheckTryEquip and destroys itself. StopTimer
 * pauses or resumes the count.
 */
using UnityEngine;
using BralaVio.FightCorpse.Scene;
using BrateLix.Scene;
using BrateLix.Scene.Task;
using BrateLix.HUD.Windows;
using BralaVio.FightCorpse.Common;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class TryWeaponTimer:MonoBehaviour
    {
        public UILabel labMessage;
        public UISlider slider;

        private int curTime = 15;
        private float totalTime = 15;
        void Start()
        {
            curTime = (int)totalTime;
            ShowTime();
        }
        void ShowTime()
        {
            // totalTime is a float, so the division is fractional: 12 seconds left gives 0.8.
            slider.value = curTime / totalTime;

            // Single-digit seconds get a leading zero, so 9 shows "00:09".
            if (curTime>9)
            {
                labMessage.text = "00:" + curTime;
            }
            else
            {
                labMessage.color = Color.red;
                labMessage.text = "00:0" + curTime;
            }
            // The value is shown before it is decremented, so the display runs from 15 down to 0
            // and the scene check happens on the tick that shows 0.
            if (curTime > 0)
            {
                Invoke("ShowTime", 1);
                curTime--;
            }
            else
            {
                SceneManager.Instance.CurrentSence.CheckTryEquip();
                Destroy(gameObject);
            }
        }

        public void StopTimer(bool isStop)
        {
            if (isStop)
            {
                CancelInvoke("ShowTime");
                Debug.Log("ShowTime:"+isStop);
            }
            else
            {
                // Resuming schedules the next tick a full second away without changing curTime.
                Invoke("ShowTime", 1);
                Debug.Log("ShowTime:" + isStop);
            }
            
        }
    }
}

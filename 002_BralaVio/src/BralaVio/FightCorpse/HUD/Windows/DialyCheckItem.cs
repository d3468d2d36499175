/*
 * Shows one day of a daily check-in grid: the reward icon and count, a button enabled only when
 * the day can be checked in, and a checked state that blanks the count, shows the checked mark and
 * tints the icon.
 */
using BrateLix.Resources;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.DialyCheck;
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DialyCheckItem : MonoBehaviour
    {

        public UITexture icon;
        public UILabel labNum;
        public UISprite bgSprite;
        public GameObject btnChecked;
        /// <summary>
        /// Set only through SetData at runtime, so it is hidden from the inspector.
        /// </summary>
        [HideInInspector]
        public DialyCheckVO dialyCheckVO;
        //每日签到状态:0、未达到签到条件 1、已达到条件未签到 2、已签到
        // 设置签到
        public void SetData(DialyCheckVO vo)
        {
            dialyCheckVO = vo;
            btnChecked.SetActive(false);
            // If the goods id isn't found, the icon name is built as icon_ followed by the id.
            var basicGood = GoodsListManage.Instance.getBasicGood(dialyCheckVO.goods);
            if (basicGood != null)
            {
                icon.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(basicGood.icon);    
            }
            else
            {
                icon.mainTexture = ResourcesManager.Instance.LoadGoodsIcon("icon_" + dialyCheckVO.goods);
            }
            
            // Fixed 106 x 106 size, whatever the loaded texture is.
            icon.width = 106;
            icon.height = 106;
            labNum.text = " x" + dialyCheckVO.num;
            // The button is off by default and turned on only for status 1, with the icon as its
            // tween target; status 0 stays inert.
            GetComponent<UIButton>().enabled = false;
            if (dialyCheckVO.status == 1)
            {
                GetComponent<UIButton>().tweenTarget = icon.gameObject;
                GetComponent<UIButton>().enabled = true;
            }
            else if (dialyCheckVO.status == 2)
            {
                SetCheked();
            }
        }

        /// <summary>
        /// Public, so a day can be marked checked without a full SetData; it removes any click
        /// handler, disables the button, blanks the count and shows the checked mark.
        /// </summary>
        public void SetCheked()
        {
            UIEventListener listener = GetComponent<UIEventListener>();
            if (listener != null)
            {
                listener.onClick = null;
            }
            btnChecked.SetActive(true);
            GetComponent<UIButton>().enabled = false;
            labNum.text = " ";
            // Darkens the icon with a fixed tint: red about 0.28, green and blue 59/255, about
            // 0.23.
            icon.color = new Color(0.28444445f,59f/255f,59f/255f,1);
        }
    }
}

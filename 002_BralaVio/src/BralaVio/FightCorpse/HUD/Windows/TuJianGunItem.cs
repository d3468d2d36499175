/*
 * Shows one weapon's collection row: its name, icon, one star per level and an award button.
 * SetData reads a list of per-star TuJianVO entries for the same goods, colours each star by its
 * status and sums the cash of every OPEN star into the claimable amount. When anything is
 * claimable the button is enabled, and its click passes the goods id to whoever subscribed to
 * OnGetTuJianGunAwardDelegateEvent. Clicking a star shows the goods tip for that star's level.
 */
using UnityEngine;
using System.Collections.Generic;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.TuJian;
using BrateLix.Scene.BackPack;
using BrateLix.Resources;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Utils;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class TuJianGunItem : MonoBehaviour
    {
        public UILabel labTitle;
        public GameObject btnAward;
        public UILabel labValue;
        public GameObject cashIcon;
        public UITexture weaponIcon;
        public UISprite[] starIcons;

        /// <summary>
        /// Fired with the row's goods id when the award is clicked; the row sends no request
        /// itself.
        /// </summary>
        public delegate void GetTuJianGunAwardDelegateEvent(int goods_id);
        [HideInInspector]
        public GetTuJianGunAwardDelegateEvent OnGetTuJianGunAwardDelegateEvent;
        /// <summary>
        /// Taken from the first list entry and used by both click handlers.
        /// </summary>
        private int goods_id;

        public void SetData(List<TuJianVO> list, UIScrollView scrollView)
        {
            // The list must hold at least EquipUtils.MAX_STAR entries, and starIcons as many
            // sprites, because both are indexed up to that count.
            goods_id = list[0].goods_id;
            GoodsBasic goods = GoodsListManage.Instance.getBasicGood(goods_id);
            labTitle.text = goods.goods_name;
            weaponIcon.mainTexture = goods.goodsIcon();
            TuJianVO tuJian = null;
            UISprite star = null;
            labValue.gameObject.SetActive(false);
            cashIcon.SetActive(false);
            bool canGetAward = false;
            int value = 0;
            btnAward.transform.FindChild("Label").GetComponent<UILabel>().text 
                = LanguageManager.Instance.GetValueByKey("FUBEN_GET_AWARD");
            for (int i = 0; i < EquipUtils.MAX_STAR; i++)
            {
                tuJian = list[i];
                star = starIcons[i];
                // The star's parent is named with its zero-based index so OnStarClick can work out
                // the level.
                star.transform.parent.name = i.ToString();
                star.transform.parent.GetComponent<UIEventListener>().onClick = OnStarClick;
                star.transform.parent.GetComponent<UIDragScrollView>().scrollView = scrollView;
                btnAward.GetComponent<UIDragScrollView>().scrollView = scrollView;
                // Closed stars use the "_dis" sprite, so index 0 becomes "staricon1_dis".
                if (tuJian.status == TUJIAN_STATUS.CLOSE)
                {
                    star.spriteName = "staricon" + (i + 1) + "_dis";
                    star.transform.parent.GetComponent<UISprite>().spriteName = "bbznk02";
                }
                else if (tuJian.status == TUJIAN_STATUS.OPEN)
                {
                    star.spriteName = "staricon" + (i + 1);
                    // Only OPEN stars add cash: OPEN with 50, OPEN with 30 and one AWARD star give
                    // 80.
                    value += tuJian.cash;
                    canGetAward = true;
                    star.transform.parent.GetComponent<UISprite>().spriteName = "registeritk02";
                }
                else if (tuJian.status == TUJIAN_STATUS.AWARD)
                {
                    star.spriteName = "staricon" + (i + 1);
                    star.transform.parent.GetComponent<UISprite>().spriteName = "bbznk02";
                }
            }
            // The enabled look has a gold gradient label with the button at y -58; the disabled
            // look is grey at y -42.
            if (canGetAward)
            {
                btnAward.GetComponent<UIEventListener>().onClick = OnAwardClick;
                labValue.text = value.ToString();
                labValue.gameObject.SetActive(true);
                cashIcon.SetActive(true);
                btnAward.GetComponent<UIButton>().enabled = true;
                btnAward.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "bt01";
                btnAward.transform.FindChild("Label").GetComponent<UILabel>().gradientTop = new Color(251f / 255f, 239f / 255f, 124f / 255f);
                btnAward.transform.FindChild("Label").GetComponent<UILabel>().gradientBottom = new Color(191f / 255f, 92f / 255f, 0f / 255f);
                btnAward.transform.localPosition = new Vector3(565,-58,0);
            }
            else
            {
                btnAward.GetComponent<UIButton>().enabled = false;
                btnAward.GetComponent<UIEventListener>().onClick = null;
                btnAward.transform.FindChild("Label").GetComponent<UILabel>().gradientTop = new Color(221f / 255f, 223f / 255f, 226f / 255f);
                btnAward.transform.FindChild("Label").GetComponent<UILabel>().gradientBottom = new Color(109f / 255f, 109f / 255f, 109f / 255f);
                btnAward.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "hsanniu01";
                btnAward.transform.localPosition = new Vector3(565, -42, 0);
            }
        }

        

        void OnAwardClick(GameObject go)
        {
            // Does nothing when no one has subscribed.
            if (OnGetTuJianGunAwardDelegateEvent != null)
            {
                OnGetTuJianGunAwardDelegateEvent(goods_id);
            }
        }

        void OnStarClick(GameObject go)
        {
            // A star whose parent is named "2" gives level 3.
            int level = int.Parse(go.name) + 1;
            EquipUtils.ShowGoodsBasicTips(goods_id, level);
        }
    }
}

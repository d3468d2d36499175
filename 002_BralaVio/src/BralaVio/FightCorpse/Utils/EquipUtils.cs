using System.Text;
using UnityEngine;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.Utils
{
    /// <summary>
    /// Equipment stats by star, stars on item cells and the goods tip window.
    /// </summary>
    public static class EquipUtils
    {
        /// <summary>
        /// 最高星级
        /// </summary>
        public const int MAX_STAR = 5;

        /// <summary>
        /// 物品提示窗口
        /// </summary>
        private const string GOODS_TIPS_WINDOW = "GoodsTips";

        /// <summary>
        /// The goods goodsId at the given star, which is kept between 1 and MAX_STAR. Attack, hit
        /// and crit grow evenly from the prototype's base value at one star to its max value at
        /// MAX_STAR; the other stats stay at their base. Null when the goods has no prototype.
        /// </summary>
        public static EquipVO CalculateEquipProperties(int goodsId, int star)
        {
            GoodsBasic basic = GoodsListManage.Instance.getBasicGood(goodsId);
            if (basic == null)
            {
                return null;
            }
            star = Mathf.Clamp(star, 1, MAX_STAR);
            GoodsInfo goods = GoodsListManage.Instance.MakeGoodsInfoByTypeId(goodsId);
            goods.star = star;
            goods.attack = StarValue(basic.baseAttack, basic.maxAttack, star);
            goods.hit = StarValue(basic.baseDex, basic.maxHit, star);
            goods.crit = StarValue(basic.crit, basic.maxCrit, star);
            return EquipManager.Instance.GetEquipByGoodsInfo(goods);
        }

        private static int StarValue(int baseValue, int maxValue, int star)
        {
            if (maxValue <= baseValue)
            {
                return baseValue;
            }
            return baseValue + (maxValue - baseValue) * (star - 1) / (MAX_STAR - 1);
        }

        /// <summary>
        /// Values are kept in hundredths: 150 reads "1.5", or "1.5%" as a percentage.
        /// </summary>
        public static string MakeEquipPropertyValue(int value, bool isPercent)
        {
            string str = (value / 100f).ToString("0.##");
            if (isPercent)
            {
                str += "%";
            }
            return str;
        }

        /// <summary>
        /// The tip of the goods the player holds of this prototype, or of the prototype itself.
        /// </summary>
        public static void ShowGoodsTipsByGoodsId(int goodsId)
        {
            if (GoodsListManage.Instance.getBasicGood(goodsId) == null)
            {
                return;
            }
            GoodsInfo goods = GoodsListManage.Instance.getOneTypeGoods(goodsId);
            if (goods == null)
            {
                goods = GoodsListManage.Instance.MakeGoodsInfoByTypeId(goodsId);
            }
            ShowGoodsTips(EquipManager.Instance.GetEquipByGoodsInfo(goods));
        }

        /// <summary>
        /// The tip of the prototype at the given star.
        /// </summary>
        public static void ShowGoodsBasicTips(int goodsId, int star)
        {
            EquipVO equipVO = CalculateEquipProperties(goodsId, star);
            if (equipVO != null)
            {
                ShowGoodsTips(equipVO);
            }
        }

        /// <summary>
        /// Shows the children star1..star5 of the row's "star" up to the item's star; a null item
        /// or one without stars hides "star".
        /// </summary>
        public static void ShowStar(Transform row, EquipVO vo)
        {
            GameObject star = row.FindChild("star").gameObject;
            if (vo == null || vo.star <= 0)
            {
                star.SetActive(false);
                return;
            }
            star.SetActive(true);
            for (int i = 1; i <= MAX_STAR; i++)
            {
                star.transform.FindChild("star" + i).gameObject.SetActive(i <= vo.star);
            }
        }

        private static void ShowGoodsTips(EquipVO vo)
        {
            GameObject win = SceneManager.Instance.CurrentSence.ShowWindow(GOODS_TIPS_WINDOW);
            Transform tran = win.transform;
            tran.FindChild("icon").GetComponent<UITexture>().mainTexture = vo.basic.goodsIcon();
            tran.FindChild("labName").GetComponent<UILabel>().text = vo.basic.goods_name;
            tran.FindChild("labIntro").GetComponent<UILabel>().text = vo.basic.intro;
            ShowStar(tran, vo);

            // Equipment lists its stats one to a line, as the weapon windows show them.
            StringBuilder sb = new StringBuilder();
            if (vo.isEquip())
            {
                sb.AppendLine(LanguageManager.Instance.GetValueByKey("LABEL21") + ":" + vo.attack);
                sb.AppendLine(LanguageManager.Instance.GetValueByKey("LABEL24") + ":" + vo.hit);
                sb.AppendLine(LanguageManager.Instance.GetValueByKey("LABEL26") + ":" + vo.crit);
                sb.AppendLine(LanguageManager.Instance.GetValueByKey("SHE_CHENG") + ":" + vo.att_distan);
                sb.AppendLine(LanguageManager.Instance.GetValueByKey("SHE_SHU") + ":" + MakeEquipPropertyValue(vo.weapon_speed, false)
                    + LanguageManager.Instance.GetValueByKey("SHE_SHU_DANWEI"));
                sb.Append(LanguageManager.Instance.GetValueByKey("LABEL30") + ":" + vo.bullet_num);
            }
            tran.FindChild("labProperty").GetComponent<UILabel>().text = sb.ToString();
        }
    }
}

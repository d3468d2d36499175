using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene.NewStep;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 获得物品窗口: one cell a goods got. Closing it runs DOverDelegate, which brings back the
    /// reward window that opened it; after the last bundle of a fight end comes what the bundles'
    /// close would bring: at home the tutorial's end step, in a dungeon the fight-over panel.
    /// </summary>
    public class GetGoodsWin : BaseWindow
    {
        public UIGrid grid;

        /// <summary>
        /// 是否最后一个掉落物品
        /// </summary>
        private bool isLast;

        public void SetData(Dictionary<int, GoodsInfo> goodsDic)
        {
            SetData(goodsDic, false);
        }

        public void SetData(Dictionary<int, GoodsInfo> goodsDic, bool isLast)
        {
            this.isLast = isLast;
            foreach (GoodsInfo goods in goodsDic.Values)
            {
                GameObject go = InstantiateHUDObject("WeaponItem");
                Transform tran = go.transform;
                tran.parent = grid.transform;
                tran.localPosition = Vector3.zero;
                tran.localScale = Vector3.one;

                EquipVO equipVO = EquipManager.Instance.GetEquipByGoodsInfo(goods);
                go.GetComponent<WeaponItem>().equipVO = equipVO;
                tran.FindChild("icon").GetComponent<UITexture>().mainTexture = equipVO.basic.goodsIcon();
                tran.FindChild("labCount").GetComponent<UILabel>().text = "x" + goods.num;
                EquipUtils.ShowStar(tran, equipVO);
            }
            grid.repositionNow = true;
        }

        public override void OnClose(GameObject button)
        {
            DOverDelegate.Instance.Run();
            if (isLast && SceneManager.Instance.CurrentSence.SceneType == 0)
            {
                NewStepManager.Instance.CheckNewStep(NEW_STEP.NEW_STEP_SCENE_END, true);
            }
            else if (isLast)
            {
                FuBenEndTimerWin.Instance.ShowFightOverPanel();
            }
            base.OnClose(button);
        }
    }
}

/*
 * Shows decompose results in a fixed grid of sixteen item slots built once on awake.
 * ShowSelGoodsList clears every slot, then fills slots in dictionary order with each material's
 * icon and count and names each slot after its goods id. Tapping a filled slot parses that name
 * back to show the goods tip, while empty slots have no click handler.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Material;
using BrateLix.HUD.Windows;
using BrateLix.Resources;
using BrateLix.Scene.BackPack;
using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class DeComposeMaterialWindow : BaseWindow
    {
        public Transform listTr;
        List<GameObject> selGoodsUIList = new List<GameObject>();

        public override void OnAwake()
        {
            // Button and title texts come from the language table before the base awake runs.
            base.transform.FindChild("Anchor/SelGoodsContent/btnOK/Label").GetComponent<UILabel>().text =
                LanguageManager.Instance.GetValueByKey("LABLE_60");
            base.transform.FindChild("bg/decomTitle/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_61");
            base.OnAwake();
            int row = 0;
            int col = 0;
            // Builds a 4 x 4 grid with 96 spacing, col = i % 4 and row = i / 4, so slot 6 sits at
            // (192, -96). The listener added here gets its handler from ShowSelGoodsList.
            for (int i = 0; i < 16; i++)
            {
                GameObject go = ResourcesManager.Instance.InstantiateHUDObject("WeaponItem");
                var tran = go.transform;
                col = i % 4;
                row = i / 4;
                tran.parent = listTr;
                tran.localPosition = new Vector3(96 * col, -row * 96, 0);
                tran.localScale = Vector3.one;
                go.AddComponent<UIEventListener>();
                selGoodsUIList.Add(go);
            }
        }

        public override void OnStart()
        {
            base.OnStart();
            AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1139),gameObject);
        }

        public void ShowSelGoodsList(Dictionary<int, MaterialDeComposeVO> dic)
        {
            // Clears all slots first, so results from an earlier call don't remain.
            for (int i = 0; i < selGoodsUIList.Count; i++)
            {
                var tran = selGoodsUIList[i].transform;
                EquipUtils.ShowStar(tran,null);
                tran.FindChild("icon").GetComponent<UITexture>().mainTexture = null;
                tran.FindChild("labCount").GetComponent<UILabel>().text = string.Empty;
                tran.FindChild("labID").GetComponent<UILabel>().text = string.Empty;
                tran.GetComponent<UIEventListener>().onClick = null;
            }

            int index = 0;
            // Fills slots from 0 in dictionary order; the dictionary may hold at most 16 entries,
            // one per slot.
            foreach (var vo in dic.Values)
            {
                var item = GoodsListManage.Instance.getBasicGood(vo.goods_id);
                var tran = selGoodsUIList[index].transform;

                // The slot name stores the goods id for OnShowMaterialTip to parse back.
                tran.name = vo.goods_id.ToString();
                tran.FindChild("icon").GetComponent<UITexture>().mainTexture = item.goodsIcon();
                tran.FindChild("labCount").GetComponent<UILabel>().text = vo.num.ToString();

                tran.GetComponent<UIEventListener>().onClick = OnShowMaterialTip;
                
                index++;
            }
        }

        void OnShowMaterialTip(GameObject btn)
        {
            // Only filled slots carry this handler, so the name here is a goods id.
            var goods_id = int.Parse(btn.name);
            EquipUtils.ShowGoodsTipsByGoodsId(goods_id);
        }
    }
}

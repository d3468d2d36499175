using UnityEngine;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.Player;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 玩家信息: name, level and the cloth worn. It is added at run time, so it finds its labels
    /// by child name.
    /// </summary>
    public class PlayerInfoUI : MonoBehaviour
    {
        void Start()
        {
            ReFreshData(RoleManager.Instance.roleBaseInfo);
        }

        public void ReFreshData(PlayerBaseVo playerVo)
        {
            transform.FindChild("labName").GetComponent<UILabel>().text = playerVo.name;
            transform.FindChild("labLevel").GetComponent<UILabel>().text = playerVo.level.ToString();
            GoodsBasic cloth = GoodsListManage.Instance.getBasicGood(playerVo.Cloth);
            transform.FindChild("cloth").GetComponent<UITexture>().mainTexture = cloth != null ? cloth.goodsIcon() : null;
        }
    }
}

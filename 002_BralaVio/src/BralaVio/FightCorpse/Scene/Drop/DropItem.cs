using UnityEngine;
using BrateLix.Scene;
using BralaVio.FightCorpse.Scene.Flight;
using BralaVio.FightCorpse.VO.drop;

namespace BralaVio.FightCorpse.Scene.Drop
{
    /// <summary>
    /// 掉落物品: an item lying in the scene. The living player picks it up by coming within
    /// pickDistance; the scene is told (OnPickupObject) and the item is gone.
    /// </summary>
    public class DropItem : MonoBehaviour
    {
        public ItemVO itemVo;

        public float pickDistance = 1.5f;

        void Update()
        {
            GameScene scene = SceneManager.Instance.CurrentSence;
            if (scene == null || scene.Player == null || scene.Player.IsDeath)
            {
                return;
            }
            if (FightCalculate.GroundDistance(transform.position, scene.Player.transform.position) <= pickDistance)
            {
                scene.OnPickupObject(this);
                Destroy(gameObject);
            }
        }
    }
}

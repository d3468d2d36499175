using UnityEngine;
using BrateLix.Resources;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 武器展示: the weapon's model with its parts under this object; a drag turns it.
    /// </summary>
    public class WeaponShow : MonoBehaviour
    {
        /// <summary>
        /// 武器模型路径
        /// </summary>
        private const string WEAPON_PATH = "Weapons/";
        /// <summary>
        /// 每拖动一个像素转的角度
        /// </summary>
        private const float DRAG_SPEED = 0.5f;

        private GameObject _weapon;

        /// <summary>
        /// Loads "Weapons/modelId", whose child "gunBody" takes the models of the parts fitted,
        /// and puts it at pos with scale. A weapon shown before is removed.
        /// </summary>
        public GameObject ShowWeapon(EquipVO vo, Vector3 pos, Vector3 scale)
        {
            if (_weapon != null)
            {
                Destroy(_weapon);
            }
            _weapon = ResourcesManager.Instance.InstantiateGameObject(WEAPON_PATH + vo.modelId);
            Transform gunBody = _weapon.transform.FindChild("gunBody");
            int[] parts = new int[] { vo.buttstockId, vo.finderAdapterId, vo.saggingId, vo.cartridgeId, vo.mufflerId, vo.guardTimberId };
            foreach (int partId in parts)
            {
                if (partId > 0)
                {
                    AddPart(gunBody, partId);
                }
            }
            _weapon.transform.parent = transform;
            _weapon.transform.localPosition = pos;
            _weapon.transform.localScale = scale;
            NGUITools.SetLayer(_weapon, gameObject.layer);
            return _weapon;
        }

        private void AddPart(Transform gunBody, int partId)
        {
            GameObject part = ResourcesManager.Instance.InstantiateGameObject(WEAPON_PATH + GoodsListManage.Instance.getBasicGood(partId).modelId);
            part.transform.parent = gunBody;
            part.transform.localPosition = Vector3.zero;
            part.transform.localRotation = Quaternion.identity;
            part.transform.localScale = Vector3.one;
        }

        public void OnDrag(Vector2 delta)
        {
            _weapon.transform.Rotate(Vector3.up * -delta.x * DRAG_SPEED, Space.World);
        }
    }
}

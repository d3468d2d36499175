using UnityEngine;

namespace BrateLix.Scene.Weapon
{
    /// <summary>
    /// The gun a character holds: a clip that shots empty, and the bullets left to reload it
    /// from. A reload takes reloadTime seconds.
    /// </summary>
    public class BaseWeapon : MonoBehaviour
    {
        /// <summary>
        /// 弹夹容量
        /// </summary>
        public int clipSize;

        /// <summary>
        /// 弹夹中的子弹
        /// </summary>
        public int curClip;

        /// <summary>
        /// 换弹时间(秒)
        /// </summary>
        public float reloadTime;

        private int _curBullet;
        private bool _isReloading;
        private float _reloadBegin;

        /// <summary>
        /// 备用子弹
        /// </summary>
        public int CurBullet
        {
            get { return _curBullet; }
            set { _curBullet = value; }
        }

        public bool isReloading
        {
            get { return _isReloading; }
        }

        /// <summary>
        /// How far the reload has gone, 0 to 1.
        /// </summary>
        public float reloadProgress
        {
            get
            {
                if (!_isReloading || reloadTime <= 0)
                {
                    return 1;
                }
                return Mathf.Clamp01((Time.time - _reloadBegin) / reloadTime);
            }
        }

        /// <summary>
        /// A full clip and bullet spare bullets.
        /// </summary>
        public void Init(int clipSize, int bullet, float reloadTime)
        {
            this.clipSize = clipSize;
            this.reloadTime = reloadTime;
            curClip = clipSize;
            _curBullet = bullet;
            _isReloading = false;
        }

        /// <summary>
        /// Takes one bullet from the clip; false when the clip is empty or reloading.
        /// </summary>
        public bool Fire()
        {
            if (_isReloading || curClip <= 0)
            {
                return false;
            }
            curClip--;
            return true;
        }

        /// <summary>
        /// Starts a reload; false when one is going on, the clip is full or no bullet is left.
        /// </summary>
        public bool Reload()
        {
            if (_isReloading || curClip >= clipSize || _curBullet <= 0)
            {
                return false;
            }
            _isReloading = true;
            _reloadBegin = Time.time;
            return true;
        }

        void Update()
        {
            if (_isReloading && Time.time >= _reloadBegin + reloadTime)
            {
                int num = Mathf.Min(clipSize - curClip, _curBullet);
                curClip += num;
                _curBullet -= num;
                _isReloading = false;
            }
        }
    }
}

using UnityEngine;

namespace BrateLix.Scene.CameraControll
{
    /// <summary>
    /// On the main camera: keeps the scene's player in view from offset. While EffCameraDelegate
    /// is set, that runs every frame instead (a camera effect moves the camera itself).
    /// </summary>
    public class CameraFollow : MonoBehaviour
    {
        public Vector3 offset = new Vector3(0, 10, -8);

        /// <summary>
        /// How fast the camera catches up.
        /// </summary>
        public float smooth = 5f;

        public DelegateEvent EffCameraDelegate;

        void LateUpdate()
        {
            if (EffCameraDelegate != null)
            {
                EffCameraDelegate();
                return;
            }
            GameScene scene = SceneManager.Instance.CurrentSence;
            if (scene == null || scene.Player == null)
            {
                return;
            }
            Vector3 target = scene.Player.transform.position;
            transform.position = Vector3.Lerp(transform.position, target + offset, smooth * Time.deltaTime);
            transform.LookAt(target);
        }
    }
}

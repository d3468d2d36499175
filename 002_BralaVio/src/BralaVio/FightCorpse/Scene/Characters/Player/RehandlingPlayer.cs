using UnityEngine;
using BrateLix.Resources;
using BralaVio.FightCorpse.VO.Role;

namespace BralaVio.FightCorpse.Scene.Characters.Player
{
    /// <summary>
    /// Shows a career's model (Models/Role_&lt;job&gt;, as in the stages) under its object and
    /// turns it while the player drags across it.
    /// </summary>
    public class RehandlingPlayer : MonoBehaviour
    {
        private const string MODEL_PATH = "Models/Role_";

        /// <summary>
        /// Degrees turned for each pixel dragged.
        /// </summary>
        private const float ROTATE_SPEED = 0.5f;

        private GameObject _model;

        /// <summary>
        /// Replaces the model shown with the one of vo.job. The old one leaves the hierarchy at
        /// once, so only the new model is found under this object.
        /// </summary>
        public void ShowPlayer(RoleVO vo)
        {
            if (_model != null)
            {
                _model.transform.parent = null;
                Destroy(_model);
            }
            _model = NGUITools.AddChild(gameObject, ResourcesManager.Instance.LoadGameObject(MODEL_PATH + vo.job));
            NGUITools.SetLayer(_model, gameObject.layer);
        }

        public void OnDragMove(Vector2 delta)
        {
            if (_model != null)
            {
                _model.transform.Rotate(0f, -delta.x * ROTATE_SPEED, 0f);
            }
        }
    }
}

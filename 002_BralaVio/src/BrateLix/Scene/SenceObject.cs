/*
 * Abstract base for scene objects that gives each one an integer Id, a name and a skin renderer,
 * and sends destruction through ResourcesManager.
 */
using UnityEngine;
using BrateLix.Scene;
using BrateLix.Resources;

namespace BrateLix.Scene
{
    public abstract class SenceObject : GameBehaviour
    {
        protected int _id;

        protected SenceObject()
        {
        }

        #region Properties

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public virtual string Name { get; set; }

        public Renderer SkinRenderer { get; set; }

        protected Common.MovementState State { get; private set; }

        protected Common.MovementDirection Direction { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Goes through OnDestroy, which hands the whole GameObject to
        /// ResourcesManager.DestoryGameObject; overrides such as Character's remove extra objects
        /// first.
        /// </summary>
        public virtual void Destroy()
        {
            this.OnDestroy();
        }

        protected virtual void OnDestroy()
        {
            ResourcesManager.Instance.DestoryGameObject(gameObject);
        }

        #endregion
    }
}

/*
 * Loads assets from Unity Resources by path. Prefabs go through one cache dictionary, while
 * animator controllers and icons call Resources.Load again on every request. All the instantiate
 * methods go through LoadGameObject, so a prefab path is read from disk once until ClearPrefab.
 * The HUD and effect helpers only add a folder in front of the name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrateLix.Resources
{
    /// <summary>
    /// Loads prefabs from Resources (kept until ClearPrefab) and instantiates them without the
    /// "(Clone)" suffix.
    /// </summary>
    public class ResourcesManager
    {
        /// <summary>
        /// These prefixes are public and writable. Changing one sends later loads to the new
        /// folder, while cached prefabs stay keyed by their old full paths.
        /// </summary>
        public static string HUD_Prefab_Path = "HUD";
        public static string Effect_Prefab_Path = "Effects";

        private static readonly ResourcesManager _instance = new ResourcesManager();
        public static ResourcesManager Instance
        {
            get { return _instance; }
        }

        private Dictionary<string, GameObject> _prefabDic = new Dictionary<string, GameObject>();

        public GameObject LoadGameObject(string path)
        {
            GameObject prefab;
            // A null entry is loaded again, whether the path was missing last time or the cached
            // prefab was destroyed. A later successful Resources.Load then replaces it.
            if (!_prefabDic.TryGetValue(path, out prefab) || prefab == null)
            {
                prefab = UnityEngine.Resources.Load(path, typeof(GameObject)) as GameObject;
                _prefabDic[path] = prefab;
            }
            return prefab;
        }

        public GameObject InstantiateGameObject(string path)
        {
            GameObject prefab = LoadGameObject(path);
            GameObject go = (GameObject)Object.Instantiate(prefab);
            go.name = prefab.name;
            return go;
        }

        /// <summary>
        /// rotation is world Euler angles in degrees, while scale is applied as local scale.
        /// </summary>
        public GameObject InstantiateGameObject(string path, Vector3 position, Vector3 rotation, Vector3 scale)
        {
            GameObject go = InstantiateGameObject(path);
            go.transform.position = position;
            go.transform.eulerAngles = rotation;
            go.transform.localScale = scale;
            return go;
        }

        public GameObject InstantiateHUDObject(string name)
        {
            return InstantiateGameObject(HUD_Prefab_Path + "/" + name);
        }

        public GameObject InstantiateEffect(string name, Vector3 position)
        {
            // Effects appear unrotated at unit scale; for example, name "Hit" loads "Effects/Hit"
            // and places it at position.
            return InstantiateGameObject(Effect_Prefab_Path + "/" + name, position, Vector3.zero, Vector3.one);
        }

        /// <summary>
        /// Not cached: each call, like the two icon loaders below, returns whatever Resources.Load
        /// finds at that moment.
        /// </summary>
        public RuntimeAnimatorController InstantiateAnimatorController(string name)
        {
            return UnityEngine.Resources.Load("Animators/" + name, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
        }

        public Texture LoadGoodsIcon(string icon)
        {
            return UnityEngine.Resources.Load("Icons/Goods/" + icon, typeof(Texture)) as Texture;
        }

        public Texture LoadSkillIcon(string icon)
        {
            return UnityEngine.Resources.Load("Icons/Skill/" + icon, typeof(Texture)) as Texture;
        }

        /// <summary>
        /// A second call for the same object, as from its own OnDestroy, does nothing.
        /// </summary>
        public void DestoryGameObject(GameObject go)
        {
            if (go != null)
            {
                Object.Destroy(go);
            }
        }

        /// <summary>
        /// This only empties the cache; objects already instantiated stay in the scene.
        /// </summary>
        public void ClearPrefab()
        {
            _prefabDic.Clear();
        }
    }
}

/*
 * Tracks which game functions are unlocked by role level, using a table of FuncitonLockVO records
 * keyed by id and loaded by InitData. The first CheckNewFunctionOpen, while isLogin is true, sets
 * every entry's isOpen straight from the level. Later calls instead queue newly reached entries in
 * newOpenFunciton. ShowFunctionOpenEffect then works through that queue one entry per call on the
 * HomeScene, opening LockHomeWindow and asking HomeInfoWindow to show the unlock, and UnLockHome
 * ends the sequence and notifies the scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using UnityEngine;
using BrateLix.LocalData;
using BrateLix.Scene;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.VO.Funciton;
namespace BralaVio.FightCorpse.Scene.OpenFunction {
	/// <summary>
	/// Open function manager.
	/// </summary>
	public class OpenFunctionManager : BaseManager
	{
        private static OpenFunctionManager _instance;

        private LockHomeWindow lockHomeWindow;
        /// <summary>
        /// Starts true so the first check rebuilds every isOpen flag without queueing unlock
        /// effects.
        /// </summary>
        public bool isLogin = true;
        

        private Dictionary<int,FuncitonLockVO> _dictFuncitonLockVO = new Dictionary<int,FuncitonLockVO>();

        /// <summary>
        /// Entries reached by level but not yet shown, in the table's enumeration order.
        /// </summary>
        public List<FuncitonLockVO> newOpenFunciton = new List<FuncitonLockVO>();
        /// <summary>
        /// Entry whose unlock is being shown; cleared by UnLockHome.
        /// </summary>
        private FuncitonLockVO funcitonLockVOEffect;

    

        static OpenFunctionManager(){
		}

        public static OpenFunctionManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OpenFunctionManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// isOpen is not serialized, so every loaded entry starts closed.
        /// </summary>
        public void InitData()
        {
         
            using (Stream stream = LocalDataManager.Instance.LoadProtoBufFile("functionlock.txt"))
            {

                _dictFuncitonLockVO = Serializer.Deserialize<Dictionary<int, FuncitonLockVO>>(stream); 
                stream.Close();
                stream.Dispose();
            }
        }

        public FuncitonLockVO GetFuncitonLockVO(int id)
        {
            if (_dictFuncitonLockVO.ContainsKey(id))
            {
                return _dictFuncitonLockVO[id];
            }
            return null;
        }

        public Dictionary<int, FuncitonLockVO> FuncitonLockVODic
        {
            get { return _dictFuncitonLockVO; }
        }


        public void CheckNewFunctionOpen()
        {
           
          
            if (isLogin)
            {
                foreach (FuncitonLockVO funcitonLockVO in _dictFuncitonLockVO.Values)
                {
                    funcitonLockVO.isOpen = false;
                }
                int level = RoleManager.Instance.roleBaseInfo.level;
                // A level-10 role opens a level-8 entry and leaves a level-12 one closed.
                foreach (FuncitonLockVO funcitonLockVO in _dictFuncitonLockVO.Values)
                {                   
                    if (level >= funcitonLockVO.level)
                    {
                        funcitonLockVO.isOpen = true;                   
                    }                
                }
                isLogin = false;
                
            }else{
                
                int level = RoleManager.Instance.roleBaseInfo.level;
                foreach (FuncitonLockVO funcitonLockVO in _dictFuncitonLockVO.Values)
                {
                    // The isOpen and Contains checks keep an entry from being queued twice across
                    // repeated calls; it stays closed until ShowFunctionOpenEffect takes it.
                    if (level >= funcitonLockVO.level && !funcitonLockVO.isOpen && !newOpenFunciton.Contains(funcitonLockVO))
                    {
                        newOpenFunciton.Add(funcitonLockVO);
                    }

                }
            }            
                       
        }

        public bool ShowFunctionOpenEffect()
        {
            if (funcitonLockVOEffect != null)
            {
                _dictFuncitonLockVO[funcitonLockVOEffect.id].isOpen = true;
            }

            if (newOpenFunciton.Count > 0)
            {
                // The cast throws unless the current scene is a HomeScene.
                HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;
                GameObject window = null;
                foreach (string key in homeScene.WinDic.Keys)
                {
                    window = homeScene.WinDic[key];
                    // Any other active window ends the sequence; queued entries stay for a later
                    // call.
                    if (window != null && window.transform != null && window.activeInHierarchy && key != "MainInfoWindow" && key != "HomeInfoWindow" && key != "LockHomeWindow" && key != "NewStepWindow")
                    {
                        UnLockHome();
                        return false;
                    }
                }

                //优先弹出出章节
                if (newOpenFunciton[0].showeffect != 0)
                {                  
                    UnLockHome();
                    return false;
                }

                funcitonLockVOEffect = newOpenFunciton[0];
                
                funcitonLockVOEffect.isOpen = true;
                newOpenFunciton.Remove(funcitonLockVOEffect);               
                // Created once and reused for each entry until UnLockHome closes it.
                if (lockHomeWindow == null)
                {
                    lockHomeWindow = homeScene.ShowWindow("LockHomeWindow").GetComponent<LockHomeWindow>();
                }
                
                // A HomeInfoWindow must exist in the scene, since FindObjectOfType returns null
                // otherwise.
                HomeInfoWindow homeInfoWindow = UnityEngine.Object.FindObjectOfType<HomeInfoWindow>();
                homeInfoWindow.OpenNewFunction(funcitonLockVOEffect.id);
                
                return true;
            }
            UnLockHome();
            return false;
        }

        /// <summary>
        /// Clearing funcitonLockVOEffect stops the next ShowFunctionOpenEffect call from re-marking
        /// the finished entry; this also needs the current scene to be a HomeScene.
        /// </summary>
        public void UnLockHome(){
            HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;
            funcitonLockVOEffect = null;
            if (lockHomeWindow != null )
            {
                lockHomeWindow.Close();
                lockHomeWindow = null;
            }           
            homeScene.OnFunctionOpenEffectEnd();
        }

        /// <summary>
        /// The id must be in the table. Setting isOpen here also keeps CheckNewFunctionOpen from
        /// queueing that entry's unlock effect later.
        /// </summary>
        public bool CheckFunctionOpen(int id)
        {
            FuncitonLockVO funciton = GetFuncitonLockVO(id);
            if (funciton.level <= RoleManager.Instance.roleBaseInfo.level)
            {
                funciton.isOpen = true;
                return true;
            }
            funciton.isOpen = false;
            return false;
        }

        /// <summary>
        /// Orders by ascending order; equal orders return 1, never 0.
        /// </summary>
        private static int SortCompare(FuncitonLockVO funcitonLockVO1, FuncitonLockVO funcitonLockVO2)
        {
            int result = 1;

            if (funcitonLockVO1.order < funcitonLockVO2.order)
            {
                return -1;
            }
            return result;
        }
        

	}
}

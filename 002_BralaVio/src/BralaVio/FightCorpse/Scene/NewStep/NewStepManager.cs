/*
 * Drives the tutorial steps. InitData loads a table of NewStepVO records keyed by step string, and
 * a step can be shown only while its status is 0. CheckNewStep and ShowNewStep open a single
 * NewStepWindow for a pending step, destroying any window already open, and record the shown key
 * as CurStep. ShowNextStep moves to whichever key follows CurStep in the table's enumeration
 * order. UpdateNewStep marks steps done from a list of keys, while SendNewStep only reports a step
 * to the server.
 */
using System.IO;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using BrateLix.Net;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.VO.Funciton;
using BralaVio.FightCorpse.HUD.Windows;
using BrateLix.Scene;
using BrateLix.LocalData;
using BrateLix.Scene.VO;
using BrateLix.Scene.Characters;

namespace BralaVio.FightCorpse.Scene.NewStep
{
    /// <summary>
    /// Step keys as strings, matching the keys of the table loaded from newstep.txt; the scene
    /// passes "1" and then "2" to CheckNewStep.
    /// </summary>
    public class NEW_STEP
    {
        public const string NEW_STEP_SCENE_START = "1";
        public const string NEW_STEP_BASE = "2";
        public const string NEW_STEP_SCENE_END = "20";
        public const string TRY_WEAPON = "50";
        public const string TRY_SKILL = "61";
        public NEW_STEP()
        {            
        }
    }

    public class NewStepManager : BaseManager
    {
        public NewStepWindow newStepWindow;
        
        private Dictionary<string, NewStepVO> _dictNewStepVO = new Dictionary<string, NewStepVO>();
        private string _curStep = string.Empty;
        private static NewStepManager _instance;
        public ClickButtonDelegateEvent OnClickButtonDelegateEvent;
        //副本掉落
        public List<TDropVO> overDropList = new List<TDropVO>();

        public static int NEWSTEP_FIRST_TASK = 9;
        public static int NEWSTEP_BEGIN_BET = 14;
        public static int NEWSTEP_DECOMPOSE_EQUIP = 36;

        public static NewStepManager Instance
        {
            get {
                if (_instance == null)
                {
                    _instance = new NewStepManager();                 
                }
                return _instance; }            
        }

        public string CurStep
        {
            get { return _curStep; }
            set { _curStep = value; }
        }

        /// <summary>
        /// Replaces the whole table, so it must run before any check; until then every lookup
        /// misses and the checks return false.
        /// </summary>
        public void InitData()
        {
            using (Stream stream = LocalDataManager.Instance.LoadProtoBufFile("newstep.txt"))
            {
                _dictNewStepVO = Serializer.Deserialize<Dictionary<string, NewStepVO>>(stream);
                stream.Close();
                stream.Dispose();
            }
        }
        
        /// <summary>
        /// Needs a step after CurStep, because GetNextStepVO returns null for the last or an
        /// unknown key. CurStep advances even when the next step is already done and ShowNewStep
        /// opens nothing.
        /// </summary>
        public void ShowNextStep()
        {
            NewStepVO vo = Instance.GetNextStepVO(Instance.CurStep);
            Instance.CurStep = vo.key;
            ShowNewStep(vo.key);
        }

        /// <summary>
        /// Shows only the first pending key and stops: with {"2", "20"} and step "2" already done,
        /// step "20" opens.
        /// </summary>
        public bool CheckNewStep(string[] keyList)
        {
            foreach (string key in keyList)
            {
                bool ret = CheckNewStep(key,true);
                if(ret)
                return ret;
            }
            return false;
            
        }

        public bool CheckNewStep(string key)
        {
            return CheckNewStep(key,false);
        }

        /// <summary>
        /// True only for a known key whose status is still 0; key "43" also needs role level 2 or
        /// more.
        /// </summary>
        public bool CheckNewStep(string key,bool isShow)
        {
            if(key == "43" && RoleManager.Instance.roleBaseInfo.level < 2)
                return false;

            if (_dictNewStepVO.ContainsKey(key))
            {
                if (_dictNewStepVO[key].status != 0)
                {                  
                    return false;
                }
                
                if (isShow)
                {
                    ShowNewStep(key);
                }

                return true;
            }
            
            return false;
        }

        public bool ShowNewStep(string key)
        {
            if (_dictNewStepVO.ContainsKey(key))
            {
                if (_dictNewStepVO[key].status != 0)
                {
                    return false;
                }

                // Destroys the previous window first, so only one tutorial window is open at a
                // time.
                if (newStepWindow != null && newStepWindow.transform != null)
                {
                    Object.Destroy(newStepWindow.gameObject);
                }
                _curStep = key;
                if (_dictNewStepVO.ContainsKey(_curStep))
                {
                    newStepWindow = SceneManager.Instance.CurrentSence.ShowWindow("NewStepWindow").GetComponent<NewStepWindow>();
                    newStepWindow.CurNewStepVO = _dictNewStepVO[_curStep];
                   
                }
            }
            else
            {               
                Debug.Log("NO STEP:" + _curStep);
                return false;
            }  
            return true;
        }

        public bool IsNewStep()
        {
            return false; 
        }


        /// <summary>
        /// Scans keys in enumeration order and returns the entry right after key: with keys "1",
        /// "2", "20", key "2" yields step "20". Returns null when key is absent or last.
        /// </summary>
        public NewStepVO GetNextStepVO(string key)
        {
            if(_dictNewStepVO.ContainsKey(key))
            {
                bool hasKey = false;
                foreach (string keyTable in _dictNewStepVO.Keys)
                {
                    if(hasKey)
                    {
                        return _dictNewStepVO[keyTable];
                    }
                    if (keyTable == key)
                    {
                        hasKey = true;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Leaves the local status untouched; only UpdateNewStep marks steps done.
        /// </summary>
        public void SendNewStep(string step)
        {
            CCMD30001 cmd = new CCMD30001();
            cmd.step = step;
            SendDataToServer(NetCommand.CMD_30001, cmd);
        }

        /// <summary>
        /// Sets status 1 on each listed key, so CheckNewStep and ShowNewStep refuse it from then
        /// on; unknown keys are skipped and repeats do nothing more.
        /// </summary>
        public void UpdateNewStep(List<string> list)
        {
            foreach (string key in list)
            {
                if(_dictNewStepVO.ContainsKey(key))
                {
                   _dictNewStepVO[key].status = 1;
                }
            }
        }

    }
}

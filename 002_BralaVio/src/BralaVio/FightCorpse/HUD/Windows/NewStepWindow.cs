using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Scene;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Scene.NewStep;
using BralaVio.FightCorpse.VO.Funciton;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 新手引导: one tutorial step over the screen. The message sits by the avatar on the left
    /// (avatarpos 0) or the right (1); the arrow shows at arrowPosition turned by arrowRotation;
    /// mask 1 darkens the rest of the screen; the click area covers the keyObject to press
    /// ("UIRoot/HomeInfoWindow/Anchor/Right/btnTask"), or sits at goPosition, clickszie ("w,h") wide.
    /// A click passes on to the keyObject, reports the step when updatestep is set, closes the
    /// window (raising OnCloseEvent) and then runs the step's clickfunction.
    /// </summary>
    public class NewStepWindow : BaseWindow
    {
        /// <summary>
        /// clickfunction: 0 only closes the step, 1 goes on to the next step, 2 brings the boss of
        /// the tutorial stage on, 3 ends the tutorial stage.
        /// </summary>
        private const int CLICK_NEXT_STEP = 1;
        private const int CLICK_SHOW_BOSS = 2;
        private const int CLICK_END_SCENE = 3;

        private const string HOME_LEVEL = "Home";

        public UILabel labMessage;
        public GameObject avatarLeft;
        public GameObject avatarRight;
        public GameObject arrow;
        public GameObject mask;
        public GameObject clickArea;

        private NewStepVO _curNewStepVO;

        private GameObject _keyObject;

        public NewStepVO CurNewStepVO
        {
            get { return _curNewStepVO; }
            set
            {
                _curNewStepVO = value;
                ShowStep();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            UIEventListener.Get(clickArea).onClick = OnClickArea;
        }

        private void ShowStep()
        {
            labMessage.text = _curNewStepVO.message;
            avatarLeft.SetActive(_curNewStepVO.avatarpos == 0);
            avatarRight.SetActive(_curNewStepVO.avatarpos == 1);
            mask.SetActive(_curNewStepVO.mask == 1);

            arrow.SetActive(!string.IsNullOrEmpty(_curNewStepVO.arrowPosition));
            if (arrow.activeSelf)
            {
                arrow.transform.localPosition = ToVector3(_curNewStepVO.arrowPosition);
                arrow.transform.localEulerAngles = new Vector3(0f, 0f, _curNewStepVO.arrowRotation);
            }

            _keyObject = string.IsNullOrEmpty(_curNewStepVO.keyObject) ? null : GameObject.Find(_curNewStepVO.keyObject);
            if (_keyObject != null)
            {
                clickArea.transform.position = _keyObject.transform.position;
            }
            else if (!string.IsNullOrEmpty(_curNewStepVO.goPosition))
            {
                clickArea.transform.localPosition = ToVector3(_curNewStepVO.goPosition);
            }
            if (!string.IsNullOrEmpty(_curNewStepVO.clickszie))
            {
                clickArea.GetComponent<BoxCollider>().size = ToVector3(_curNewStepVO.clickszie);
            }
        }

        private void OnClickArea(GameObject button)
        {
            NewStepVO vo = _curNewStepVO;
            if (_keyObject != null)
            {
                _keyObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            if (NewStepManager.Instance.OnClickButtonDelegateEvent != null)
            {
                NewStepManager.Instance.OnClickButtonDelegateEvent();
            }
            // A reported step is done for this session too, so it does not show again.
            if (vo.updatestep != 0)
            {
                NewStepManager.Instance.SendNewStep(vo.key);
                NewStepManager.Instance.UpdateNewStep(new List<string> { vo.key });
            }

            Close();
            // Joystick stops the monsters while the trial-skill step shows.
            if (vo.key == NEW_STEP.TRY_SKILL)
            {
                SceneManager.Instance.CurrentSence.StopAllAI(false);
            }

            switch (vo.clickfunction)
            {
                case CLICK_NEXT_STEP:
                    NewStepManager.Instance.ShowNextStep();
                    break;
                case CLICK_SHOW_BOSS:
                    ((NewStepScene)SceneManager.Instance.CurrentSence).ShowBoss();
                    break;
                case CLICK_END_SCENE:
                    EndNewStepScene();
                    break;
            }
        }

        /// <summary>
        /// The tutorial stage is cleared and the player goes home, where the fight-end bundles
        /// (DOverJinXi) show; their close shows the step NEW_STEP_SCENE_END.
        /// </summary>
        private static void EndNewStepScene()
        {
            SceneManager.Instance.CurrentSence.OnFinishTask();
            LocalManager.Instance.MakeOverDrop();
            HomeScene homeScene = new HomeScene();
            homeScene.OnBuildSceneCompleted += ShowOverDrop;
            SceneManager.Instance.EnterScene(homeScene, HOME_LEVEL, 0);
        }

        private static void ShowOverDrop()
        {
            SceneManager.Instance.CurrentSence.ShowWindow("DOverJinXi");
        }

        /// <summary>
        /// "x,y" or "x,y,z"; a missing z is 0.
        /// </summary>
        private static Vector3 ToVector3(string text)
        {
            string[] parts = text.Split(',');
            return new Vector3(float.Parse(parts[0]), float.Parse(parts[1]), parts.Length > 2 ? float.Parse(parts[2]) : 0f);
        }
    }
}

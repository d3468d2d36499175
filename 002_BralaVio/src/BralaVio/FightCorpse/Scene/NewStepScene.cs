/*
 * Runs the scripted opening fight. On load the joystick and control panel are hidden, and after a
 * one-second delay tutorial step "1" opens. Closing it fades the controls back and opens step "2",
 * and closing that runs the base scene setup. A type-1 monster is held back as the boss and only
 * advances the tutorial. ShowBoss later spawns it, locks input, hides the controls and installs
 * MoveToBoss as the camera effect, which pans to the boss and steps through a timed script driven
 * by bossShowTime and step.
 */
using UnityEngine;
using BrateLix.LocalData;
using BrateLix.Scene;
using BrateLix.Scene.CameraControll;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Scene.NewStep;

namespace BralaVio.FightCorpse.Scene
{
    public class NewStepScene : NGameSence
    {
        private int curMonsterNum ;
        /// <summary>
        /// Velocity that SmoothDamp updates by reference; it must persist between camera calls for
        /// the damping to stay smooth.
        /// </summary>
        private Vector3 cameraVelocity = Vector3.zero;
        private Vector3 wantedPosition;
        /// <summary>
        /// Point the camera looks at; Vector3.zero means it is not yet computed, and wantedPosition
        /// is filled at the same time.
        /// </summary>
        private Vector3 targetPos;
        private CameraFollow cameraFollow;
        private GameObject maskDark;
        private GameObject weaponGo;
        private float bossShowTime;
        private int bossId = 0; 
        /// <summary>
        /// Boss timeline stage, 0 to 3, each stage entered once by MoveToBoss.
        /// </summary>
        private int step = 0;
  
        private MonsterVo bossVo;
        private Character bossCharacter;
        public NewStepScene()
            : base()
        { 
           
        }

        public override void OnSceneLoaded()
        {
            base.OnSceneLoaded();
            LocalDataManager.Instance.SaveFirstBet(0);
            Player.LookTo(new Vector3(34, 0, 48));
            cameraFollow = Camera.main.GetComponent<CameraFollow>();
            maskDark = new GameObject("MaskDark");
            maskDark.transform.position = new Vector3(0.5f, 0.5f, iTween.Defaults.cameraFadeDepth);
            maskDark.AddComponent<GUITexture>();
            maskDark.guiTexture.texture = iTween.CameraTexture(Color.black);
            maskDark.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0);


            _sceneType = 5;
            SceneManager.Instance.isBack = false;

            // Zero duration hides the controls at once; ShowControlPanel fades them back in over
            // half a second.
            TweenAlpha.Begin(mJoystick.gameObject, 0f, 0);
            TweenAlpha.Begin(mControlPanelWindow.gameObject, 0f, 0);

            // The callback is registered before DelayCall(1f) starts, so ShowWelcome opens the
            // first step one second after load.
            MainManager.Instance.OnDelayCallDelegateEvent = ShowWelcome;
            MainManager.Instance.DelayCall(1f);

            NewStepManager.Instance.overDropList = SceneManager.Instance.overDropList;

           

        }
        /// <summary>
        /// Left empty so the base setup waits until BeginShowMonster, after both tutorial windows
        /// have closed.
        /// </summary>
        public override void InitInfo()
        {
           
        }

        private void ShowWelcome()
        {

            // Step "1" must still be pending: the next line sets the close handler on
            // newStepWindow, which CheckNewStep only replaces when it opens a window.
            NewStepManager.Instance.CheckNewStep(NEW_STEP.NEW_STEP_SCENE_START,true);
            NewStepManager.Instance.newStepWindow.OnCloseEvent = ShowControlPanel;  
        }


        private void ShowControlPanel()
        {
            TweenAlpha.Begin(mJoystick.gameObject, 0.5f, 1);
            TweenAlpha.Begin(mControlPanelWindow.gameObject, 0.5f, 1);

            NewStepManager.Instance.CheckNewStep(NEW_STEP.NEW_STEP_BASE, true);
            NewStepManager.Instance.newStepWindow.OnCloseEvent = BeginShowMonster;

        }

        private void BeginShowMonster()
        {
            base.InitInfo();
            StopAllAI(false);
        }

        /// <summary>
        /// 提交副本信息
        /// </summary>
        protected override void SubmitFuben()
        {
     
        }
        /// <summary>
        /// 增加怪物
        /// </summary>
        /// <param name="monsterVo"></param>
        public override void OnAddMonster(MonsterVo monsterVo)
        {
            // The boss is not spawned here; its record is kept for ShowBoss and the tutorial moves
            // to the next step.
            if (monsterVo.type == 1)
            {

                bossVo = monsterVo;
                NewStepManager.Instance.ShowNextStep();
                return;
            }
          
            base.OnAddMonster(monsterVo);
           
        }

        public void ShowBoss()
        {
            // Type set to 0 so the record no longer takes the boss branch of OnAddMonster.
            bossVo.type = 0;
        
           base.OnAddMonster(bossVo);                     
           this.bossId = bossVo.id; 
           _player.LockPlayerInput(InputType.ALL);
           TweenAlpha.Begin(mControlPanelWindow.gameObject, 0.5f, 0);
           TweenAlpha.Begin(mJoystick.gameObject, 0.5f, 0);
           this.StopAllAI(true);
           AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(this._curMapVO.bossAppear), mControlPanelWindow.gameObject);
           // Turned before MoveToBoss reads the boss's forward vector, which places the camera.
           _monsterDic[bossId].transform.Rotate(Vector3.up, 45);
           cameraFollow.EffCameraDelegate = MoveToBoss;
           this.bossShowTime = Time.time;
           this.bossCharacter = _monsterDic[bossId];

        }
        
        /// <summary>
        /// 删除怪物
        /// </summary>
        /// <param name="id"></param>
        public override void OnRemoveMonster(int id)
        {         
            base.OnRemoveMonster(id);            
        }

        /// <summary>
        /// Runs as the camera effect. Timeline from bossShowTime: the camera moves after 0.3 s, the
        /// next step opens after 1 s, skill 50015 fires after 2 s, the first attack comes after 4
        /// s, then the boss attacks on every call.
        /// </summary>
        private void MoveToBoss()
        {
            this.StopAllAI(true);
           
            if ((Time.time - this.bossShowTime) > 0.3f)
            {
                // Computed once. The target sits at 0.7 of boss height measured from y 0, and the
                // camera sits 9 units along the boss's forward and another 0.7 height up. A boss
                // at (10, 0, 5) facing +z with Height 2 gives target (10, 1.4, 5) and camera (10,
                // 2.8, 14).
                if (targetPos == Vector3.zero)
                {
                    Transform bossTransform = _monsterDic[bossId].transform;
                    targetPos.x = bossTransform.position.x;
                    targetPos.y = _monsterDic[bossId].Height * 0.7f;
                    targetPos.z = bossTransform.position.z;
                    wantedPosition.x = this.targetPos.x + 9 * bossTransform.forward.x;
                    wantedPosition.y = this.targetPos.y + _monsterDic[bossId].Height * 0.7f;
                    wantedPosition.z = this.targetPos.z + 9 * bossTransform.forward.z;
                }
               
                cameraFollow.transform.position = Vector3.SmoothDamp(cameraFollow.transform.position, wantedPosition, ref cameraVelocity, 1);

                if (this.targetPos != cameraFollow.transform.position)
                {
                    Quaternion wantedRotation = Quaternion.LookRotation(targetPos - cameraFollow.transform.position, Vector3.up);
                    cameraFollow.transform.rotation = Quaternion.Slerp(cameraFollow.transform.rotation, wantedRotation, Time.deltaTime * 3);
                }
           
            }


            // The else-if chain lets at most one stage advance per call, and each stage needs both
            // its time and the previous stage, so stages run once and in order even when frames
            // are slow.
            if ((Time.time - this.bossShowTime) > 1.0f && this.step == 0)
            {
                //进入下一步，对boss的讲师
                NewStepManager.Instance.ShowNextStep();
                this.step = 1;
            }
            else if ((Time.time - this.bossShowTime) > 2.0f &&  this.step == 1)
            {
                bossCharacter.UserSkill(50015,1);
                this.step = 2;
                

            }
            else if ((Time.time - this.bossShowTime) > 4.0f && this.step == 2)
            {                
                this.step = 3;
                this.bossCharacter.DoAttack();
            }
            else if (this.step == 3)
            { 
                this.bossCharacter.DoAttack();
            }
            
        }

    

    }
}

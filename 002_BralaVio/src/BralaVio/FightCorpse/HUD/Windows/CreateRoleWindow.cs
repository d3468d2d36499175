/*
 * Runs the role-creation screen. OnAwake loads the random-name table from a protobuf file, wires
 * the buttons and selects the first role item. Selecting an item sets career and sex on
 * selBaseRole, filters the names to that sex and shows the model preview. Creating checks the
 * trimmed name with the word filter and hands selBaseRole to OnCreateRoleDelegateEvent.
 * FixedUpdate shows a placeholder while the name is empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using UnityEngine;
using BralaVio.FightCorpse;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.Scene.Characters.Player;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.VO.Role;
using BrateLix.HUD.Windows;
using BrateLix.LocalData;
using BrateLix.Scene.VO;
using YLGlobal = BralaVio.FightCorpse.YLGlobal;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    ///  角色界面
    /// </summary>
    public class CreateRoleWindow : BaseWindow
    {

        /// <summary>
        /// 角色名
        /// </summary>
        public UILabel roleName;

        /// <summary>
        /// Placeholder label, shown by FixedUpdate whenever roleName's text is exactly empty.
        /// </summary>
        public UILabel preRoleName;

        /// <summary>
        /// 角色说明
        /// </summary>
        public UILabel labDec;

        /// <summary>
        /// Button that fills roleName with a random name for the selected sex.
        /// </summary>
        public UIButton autoRoleName;

        /// <summary>
        /// 创建角色
        /// </summary>
        public UIButton createRoleBtn;

        /// <summary>
        /// 角色列表
        /// </summary>
        public GameObject[] items;

        /// <summary>
        /// 角色显示
        /// </summary>
        public GameObject playerObj;
        /// <summary>
        /// Preview component added to playerObj in OnAwake; drags on playerObj are forwarded to it.
        /// </summary>
        private RehandlingPlayer playerCls;

        /// <summary>
        /// 当前性别的随机角色名
        /// </summary>
        private List<RandNameVo> rolesName = new List<RandNameVo>();

        /// <summary>
        /// Every name from randname.txt; rolesName is rebuilt from it on each role selection.
        /// </summary>
        private List<RandNameVo> allRolesName = new List<RandNameVo>();

        /// <summary>
        /// 开门事件
        /// </summary>
        [HideInInspector]
        public BeginCreateRoleDelegateEvent OnOpenDoorDelegateEvent;

        /// <summary>
        /// 开始创建角色事件
        /// </summary>
        [HideInInspector]
        public BeginCreateRoleDelegateEvent OnBeginCreateRoleDelegateEvent;

        /// <summary>
        /// 创建角色事件
        /// </summary>
        [HideInInspector]
        public CreateRoleDelegateEvent OnCreateRoleDelegateEvent;

        /// <summary>
        /// 摄相机淡入淡出事件
        /// </summary>
        [HideInInspector]
        public DelegateEvent OnFadeCameraDelegateEvent;

        
        /// <summary>
        /// 默认角色
        /// </summary>
        private BaseRoleVo selBaseRole;

        /// <summary>
        /// Set true when a create request is sent and false when another role is selected.
        /// </summary>
        public bool isTryAgian = false;


        public override void OnAwake()
        {
            // The labels are found by fixed child paths, so renaming those objects in the
            // hierarchy breaks these lookups.
            transform.FindChild("Anchor/offset/createRoleBtn/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_95");
            transform.FindChild("Anchor/offset/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_96");
            base.OnAwake();
            using (Stream m = LocalDataManager.Instance.LoadProtoBufFile("randname.txt"))
            {
                // The whole name table is deserialized as a protobuf list of RandNameVo.
                allRolesName = Serializer.Deserialize<List<RandNameVo>>(m);
                m.Close();
                m.Dispose();
            }

            BaseRoleVo baseRoleVo = new BaseRoleVo();
            baseRoleVo.Career = 1;
            baseRoleVo.Realm = 100;
            baseRoleVo.Sex = 2;
            baseRoleList.Add(baseRoleVo);
            baseRoleVo = new BaseRoleVo();
            baseRoleVo.Career = 1;
            baseRoleVo.Realm = 100;
            baseRoleVo.Sex = 1;
            baseRoleList.Add(baseRoleVo);
            autoRoleName.gameObject.AddComponent<UIEventListener>().onClick = OnAutoRoleName;
            createRoleBtn.gameObject.AddComponent<UIEventListener>().onClick = OnCreateRole;

            // Each item must already carry a UIEventListener (it is fetched, not added) and a
            // "selbg" child used as its highlight.
            foreach (GameObject go in items)
            {
                go.transform.FindChild("selbg").gameObject.SetActive(false);
                go.GetComponent<UIEventListener>().onClick = OnSelRole;
            }

            playerObj.AddComponent<UIEventListener>().onDrag = OnDragHandler;
            playerCls = playerObj.AddComponent<RehandlingPlayer>();
            // Selecting the first item at start fills selBaseRole, rolesName and curSelItem before
            // any click, so creating right away has a role to send.
            OnSelRole(items[0]);
        }

        private void OnDragHandler(GameObject go, Vector2 delta)
        {
            // Unity's bool test on a component is false once it is destroyed, so drags after that
            // are ignored.
            if (playerCls)
            {
                playerCls.OnDragMove(delta);
            }
        }

        /// <summary>
        /// 点击自动生成角色名
        /// </summary>
        /// <param name="button"></param>
        private void OnAutoRoleName(GameObject button)
        {
            if (curSelItem == null)
            {
                AlertMessageTip(LanguageManager.Instance.GetValueByKey("PLEASE_SEL_ROLE"));
                return;
            }

            // With no names for the selected sex the current text is kept.
            if (rolesName.Count > 0)
            {
                roleName.text = rolesName[Random.Range(0, rolesName.Count)].name;
            }
        }

        /// <summary>
        /// 点击创建角色
        /// </summary>
        /// <param name="button"></param>
        private void OnCreateRole(GameObject button)
        {
            //提示选择角色
            if (curSelItem == null)
            {
                AlertMessageTip(LanguageManager.Instance.GetValueByKey("PLEASE_SEL_ROLE"));
                return;
            }

            string name = roleName.text.Trim();
            WordFilter.Instance.SourceText = name;
            try
            {
                // The filter replaces banned words with '*', so any difference from the input
                // means the name contains banned text. For example, "abc" comes back unchanged and
                // is accepted. A filter exception also rejects the name.
                string str = WordFilter.Instance.Filter('*');
                if (str != name)
                {
                    AlertMessageTip(LanguageManager.Instance.GetValueByKey("INVALID_ROLE_NAME"));
                    return;
                }
            }
            catch
            {
                AlertMessageTip(LanguageManager.Instance.GetValueByKey("INVALID_ROLE_NAME"));
                return;
            }

            //创建角色
            selBaseRole.Name = name;
            //开始创建角色
            SendCreateRole();
            return;
        }
        private void DoFadeCamera()
        {
            if (OnFadeCameraDelegateEvent != null)
            {
                OnFadeCameraDelegateEvent();
            }
        }

        /// <summary>
        /// 发射创建角色请求
        /// </summary>
        private void SendCreateRole()
        {
            // The event receives the same selBaseRole object that selections keep changing.
            isTryAgian = true;

            if (OnCreateRoleDelegateEvent != null)
            {
                OnCreateRoleDelegateEvent(selBaseRole);
            }
        }



        /// <summary>
        /// 选中后角色
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="sex"></param>
        public void OnSelRole(RoleVO vo, int sex)
        {
            isTryAgian = false;

            // Names are narrowed to the chosen sex; only an empty name box is auto-filled, so a
            // typed name is kept when switching roles.
            rolesName.Clear();

            foreach (RandNameVo rvo in allRolesName)
            {
                if (rvo.sex == sex)
                {
                    rolesName.Add(rvo);
                }
            }

            if (roleName.text.Trim() == string.Empty)
            {
                OnAutoRoleName(null);
            }

            if (selBaseRole == null)
            {
                // Created on the first selection and reused afterwards; only Career and Sex change
                // here, and Name is set when creating.
                selBaseRole = new BaseRoleVo();
            }

            labDec.text = vo.dec;

            selBaseRole.Career = vo.job;
            selBaseRole.Sex = sex;

            playerCls.ShowPlayer(vo);
        }

        private List<BaseRoleVo> baseRoleList = new List<BaseRoleVo>();

        public float beginEffectTime = 3.0f;
        public float beginBlackTime = 8.0f;

        private GameObject curSelItem;

        private void OnSelRole(GameObject button)
        {
            // Clicking the already selected item does nothing.
            if (curSelItem == button) return;

            if (curSelItem != null)
            {
                curSelItem.transform.FindChild("selbg").gameObject.SetActive(false);
            }

            curSelItem = button;

            curSelItem.transform.FindChild("selbg").gameObject.SetActive(true);

            RoleVO vo = null;
            // The item name chooses the role id and sex: Item1 is role 1 with sex 1, Item2 is role
            // 2 with sex 2, Item3 is role 3 with sex 1. Any other name moves the highlight but
            // changes nothing else.
            if (curSelItem.name == "Item1")
            {
                vo = RoleBasicConfig.Instance.GetBasicRoleById(1);
                OnSelRole(vo, 1);
            }
            else if (curSelItem.name == "Item2")
            {
                vo = RoleBasicConfig.Instance.GetBasicRoleById(2);
                OnSelRole(vo, 2);
            }
            else if (curSelItem.name == "Item3")
            {
                vo = RoleBasicConfig.Instance.GetBasicRoleById(3);
                OnSelRole(vo, 1);
            }

        }

        private void FixedUpdate()
        {

            // The placeholder test uses the untrimmed text, so a name of only spaces hides the
            // placeholder.
            if (roleName.text == string.Empty)
            {
                preRoleName.gameObject.SetActive(true);
            }
            else
            {
                preRoleName.gameObject.SetActive(false);
            }
        }

    }
}

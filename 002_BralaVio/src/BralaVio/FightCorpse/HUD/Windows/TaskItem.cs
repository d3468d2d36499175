/*
 * Fills one row of the task list from a TaskVO. The row shows the title with progress, the
 * description, one reward slot per comma-separated award entry, and a status icon and action
 * button that depend on the task state. setData must run before the row is shown, and it keeps the
 * TaskVO so the claim button can send its id to TaskManager.GetTaskAward. Item rewards store their
 * goods id in the reward object's name, and OnShowGoodsInfo reads it back from the clicked object
 * to show the item tip.
 */
using UnityEngine;
using BrateLix.Scene.Task;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.VO;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Resources;
using BrateLix.Net.Command;
using BrateLix.Net;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.Audio;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.HUD.Windows;
using BralaVio.FightCorpse.Utils;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class TaskItem:MonoBehaviour
    {
        public UILabel labName;
        public UILabel labDec;
        public UISprite bg;
        public UISprite icon;
        public GameObject[] award;
        public Transform btnViewInfo;

        /// <summary>
        /// Set by setData and read by the click handlers and by TaskWindow's detail view; it stays
        /// null when setData is given null.
        /// </summary>
        [HideInInspector]
        public TaskVO taskVO;

        public void setData(TaskVO vO)
        {
            // The button label is set before the null check, so a row given a null task still
            // shows this text while every other field keeps what it held.
            btnViewInfo.transform.FindChild("labText").GetComponent<UILabel>().text 
                = LanguageManager.Instance.GetValueByKey("LABLE_220");
            taskVO = vO;
            if (taskVO == null)
            {
                return;
            }
            // NGUI colour markup tints the progress part: a task titled "Win" at 2 of 5 shows "Win
            // [33ffff](2/5)[-]" with "(2/5)" in cyan.
            labName.text = taskVO.title + " [33ffff](" + taskVO.num + "/" + taskVO.total_num + ")" + "[-]";
            labDec.text = taskVO.desc;
            
            //奖励部分
            foreach (GameObject go in award)
            {
                // Every slot is hidden first, so slots left over from a longer reward list stay
                // hidden.
                go.SetActive(false);
            }
            // Each comma-separated entry fills the next slot in order, so the string must hold no
            // more entries than the award array has slots.
            string[] awards = taskVO.award.Split(',');
            string[] goodsInfo = null;
            string type;
            int index = 0;
            foreach (string awardStr in awards)
            {
                Transform t = this.award[index].transform;
                t.gameObject.SetActive(true);
                // Fields are pipe-separated with the type first: "goods|id|..." for items,
                // otherwise "type|value".
                goodsInfo = awardStr.Split('|');
                type = goodsInfo[0];
                if (type == "goods")//道具
                {
                    int goods_id = int.Parse(goodsInfo[1]);
                    t.FindChild("icon").gameObject.SetActive(false);
                    GameObject goods = t.FindChild("goods").gameObject;
                    goods.SetActive(true);
                    // The goods id is kept in the object name, and OnShowGoodsInfo parses it back
                    // on click.
                    goods.name = goods_id.ToString();
                    goods.GetComponent<UIEventListener>().onClick = OnShowGoodsInfo;
                    GoodsBasic gbVO = GoodsListManage.Instance.getBasicGood(goods_id);
                    if (gbVO != null)
                    {
                        GameObject iconGo = goods.transform.FindChild("icon").gameObject;
                        iconGo.GetComponent<UITexture>().mainTexture = gbVO.goodsIcon();
                        goods.AddComponent<UIButton>().tweenTarget = iconGo;
                        // With four or more fields the fourth is shown, otherwise the third:
                        // "goods|7|a|b" shows "b" and "goods|7|a" shows "a". The label is left as
                        // it was when the goods id has no basic record.
                        if (goodsInfo.Length > 3)
                        {
                            t.FindChild("labValue").GetComponent<UILabel>().text = goodsInfo[3];
                        }
                        else
                        {
                            t.FindChild("labValue").GetComponent<UILabel>().text = goodsInfo[2];
                        }
                    }
                }
                else
                {
                    t.FindChild("goods").gameObject.SetActive(false);
                    // The type string itself is the sprite name, so "gold|200" shows sprite "gold"
                    // with label "200".
                    t.FindChild("icon").GetComponent<UISprite>().spriteName = type;
                    t.FindChild("labValue").GetComponent<UILabel>().text = goodsInfo[1];
                }
                index++;
            }

            //特殊状态处理
            if (taskVO.state == TaskState.TASK_NEW) //新任务
            {
                icon.spriteName = "redeg01";
            }
            else if (taskVO.state == TaskState.TASK_FINISH)//已经完成,未领取状态
            {
                // Only a finished task gets a claim handler, and its click sends the task id to
                // GetTaskAward.
                icon.spriteName = "challengebt03";
                btnViewInfo.FindChild("Background").GetComponent<UISprite>().spriteName = "target_but_00";
                btnViewInfo.FindChild("labText").GetComponent<UILabel>().text 
                    = LanguageManager.Instance.GetValueByKey("GET_TASK_AWRAD");
                btnViewInfo.FindChild("labText").transform.localPosition = new Vector3(0,2,0);
                btnViewInfo.gameObject.AddComponent<UIEventListener>().onClick = OnGetTaskAward;
            }
            else
            {
                // Every state other than new and finished, such as TASK_READ, clears the click
                // handler and disables the button.
                btnViewInfo.gameObject.AddComponent<UIEventListener>().onClick = null;
                btnViewInfo.FindChild("Background").GetComponent<UISprite>().spriteName = "target_but_01";
                icon.spriteName = "challengebt02";
                btnViewInfo.GetComponent<UIButton>().enabled = false;
            }
            // Pressing the row animates the background sprite.
            gameObject.GetComponent<UIButton>().tweenTarget = bg.gameObject;
        }

        /************************领取奖励**********************/
        private void OnGetTaskAward(GameObject button)
        {
            TaskManager.Instance.GetTaskAward(taskVO.id);
        }

        /************************显示道具信息**********************/
        public void OnShowGoodsInfo(GameObject button)
        {
            // The button name must hold the integer goods id set in setData; any other name makes
            // int.Parse throw.
            int goods_id = int.Parse(button.name);
            EquipUtils.ShowGoodsTipsByGoodsId(goods_id);
        }
    }
}

/*
 * Modal window that asks how many items of an equipment stack to act on. ShowData stores the item,
 * defaults the input to 1 and shows the range 1 to the item's count. OnOK checks the entry, passes
 * the number to OnSelNumDelegateEvent and closes. ShowData must run before OK is pressed, because
 * OnOK reads equipVO.num.
 */
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Common;

namespace BrateLix.HUD.Windows
{
    public class InPutNumWin : BaseWindow
    {
        public SelNumDelegateEvent OnSelNumDelegateEvent;

        public UILabel Messsage;
        public GameObject OKBtn;
        public GameObject CancleBtn;
        private AlertMessageType _type = AlertMessageType.ErrorMessage;
        EquipVO equipVO;
        public  UIInput txtNum;
        public UILabel labLimit;
        public InPutNumWin()
        {
            isModle = true;
        }

        public override void Initialize()
        {
            // CancleBtn
            base.transform.FindChild("Anchor/CancleBtn/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_88");
            //labMessage
            base.transform.FindChild("Anchor/labMessage").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_89");
            //OKBtn
            base.transform.FindChild("Anchor/OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_90");

            // Cancel closes through the base OnClose without calling the delegate.
            CancleBtn.gameObject.AddComponent<UIEventListener>().onClick = OnClose;
            OKBtn.gameObject.AddComponent<UIEventListener>().onClick = OnOK;
        }

        public void ShowData(EquipVO item)
        {
            equipVO = item;
            txtNum.value = "1";
            labLimit.text = "1-" + equipVO.num;
        }

        public void OnOK(GameObject button)
        {
            int num;
            // Example with a count of 5: "0" or "abc" shows the illegal-input tip; "7" shows the
            // max tip with # replaced by 5; "3" calls the delegate with 3 and closes. Rejected
            // entries leave the window open.
            if(!int.TryParse(txtNum.value.Trim(),out num) || num < 1)
            {
                AlertMessageTip(LanguageManager.Instance.GetValueByKey("ILLGAL_INPUT"));
                return;
            }

            if (num > equipVO.num)
            {
                string tips = LanguageManager.Instance.GetValueByKey("SALE_MAX_NUM");
                tips = tips.Replace("#", equipVO.num.ToString());
                AlertMessageTip(tips);
                return;
            }
            if (OnSelNumDelegateEvent != null)
            {
                OnSelNumDelegateEvent(num);
            }
            Close();
        }
    }
}

/*
 * Turns NGUI press events on an equipment icon into click, long-press and release callbacks. A
 * press released within 0.3 seconds counts as a click and toggles selection; holding past 0.3
 * seconds fires the long-press callback once from FixedUpdate; a drag, or a release after that
 * time, fires UnLongPressItemDelegateEvent. OnItemEvent reads the equipment from the pressed
 * object's WeaponItem component, not from the equipVO field.
 */
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;
namespace BralaVio.FightCorpse.HUD.Windows
{
    public class IconItem : MonoBehaviour
    {
        public UITexture icon;
        [HideInInspector]
        public EquipVO equipVO;

        [HideInInspector]
        public ItemDelegateEvent ClickItemDelegateEvent;
        [HideInInspector]
        public ItemDelegateEvent LongPressItemDelegateEvent;
        [HideInInspector]
        public ItemDelegateEvent UnLongPressItemDelegateEvent;
        [HideInInspector]
        public ItemSelectDelegateEvent ItemSelectDelegateEvent;
        [HideInInspector]
        bool selected = false;
        bool isPress = false;
        float pressTime = 0.0f;
        GameObject pressItem;
        void Awake()
        {
            // Makes sure a listener exists, so the GetComponent in SetData finds one.
            if (GetComponent<UIEventListener>() == null)
            {
                gameObject.AddComponent<UIEventListener>();
            }
        }

        public void SetData(EquipVO item )
        {
            // Stars are drawn even for a null item, but the icon and the press handler are set
            // only for a real item.
            BralaVio.FightCorpse.Utils.EquipUtils.ShowStar(transform,item);
            if (item != null)
            {
                icon.mainTexture = item.basic.goodsIcon();
                GetComponent<UIEventListener>().onPress = OnPressItem;
            }
        }
        void FixedUpdate()
        {
            // Example: a press at t=2.0 fires here at the first FixedUpdate after t=2.3.
            // OnLongPressItem clears isPress, so it fires only once per press.
            if(isPress && (Time.time - pressTime > 0.3f))
            {
                OnLongPressItem(pressItem);
            }
        }
        void OnDrag(Vector2 delta)
        {
            // Dragging clears the press state, which stops the long press from firing, and sends
            // the Drag event.
            isPress = false;
            pressTime =  0;
            OnItemEvent(gameObject, (int)ItemEventType.Drag);
        }
        public void OnPressItem(GameObject go,bool state)
        {
            isPress = state;
            pressItem = go;
            if(state)
            {
                pressTime = Time.time;
            }
            else
            {
                // Example: a release 0.2 seconds after the press sends Click, and one 0.5 seconds
                // after sends Drag. The Drag path also runs when a long press has already fired,
                // because pressTime is still set.
                if (Time.time - pressTime < 0.3f)
                {
                    OnItemEvent(go, (int)ItemEventType.Click);
                }
                else
                {
                    isPress= false;
                    OnItemEvent(go, (int)ItemEventType.Drag);
                }
            }
        }
        public void OnLongPressItem(GameObject go)
        {
            isPress = false;
            OnItemEvent(go,(int)ItemEventType.LongPress);
        }
        public void OnItemEvent(GameObject go, int type)
        {
            EquipVO equipVO = go.GetComponent<WeaponItem>().equipVO;
            if (type == (int)ItemEventType.Click)
            {
                // selected flips on every click, and the new value goes to the select callback
                // before the click callback runs.
                selected = !selected;
                if (this.ItemSelectDelegateEvent != null)
                {
                    this.ItemSelectDelegateEvent(equipVO, selected);
                }
                if (ClickItemDelegateEvent != null)
                {
                    ClickItemDelegateEvent(equipVO);
                }
            }
            else if (type == (int)ItemEventType.LongPress)
            {
                if (LongPressItemDelegateEvent != null)
                {
                    LongPressItemDelegateEvent(equipVO);
                }
            }
            else if (type == (int)ItemEventType.Drag)
            {
                if (UnLongPressItemDelegateEvent != null)
                    UnLongPressItemDelegateEvent(equipVO);
            }
        }
    }
}

/*
 * A modal alert built on BaseWindow: Show fills the label, picks the buttons and wires their
 * clicks, and BaseWindow's close path does the rest.
 */
using UnityEngine;

namespace BrateLix.HUD.Windows
{
    /// <summary>
    /// The alert box: OK runs OnOKEvent and closes; Cancel, shown for OKAndCancel, only closes.
    /// </summary>
    public class AlertWindow : BaseWindow
    {
        public UILabel labMessage;
        public GameObject OkBtn;
        public GameObject CancleBtn;

        public AlertWindow()
        {
            isModle = true;
        }

        public void Show(AlertMessageType type, string msg)
        {
            labMessage.text = msg;
            CancleBtn.SetActive(type == AlertMessageType.OKAndCancel);
            UIEventListener.Get(OkBtn).onClick = OnOK;
            // Cancel goes straight to OnClose, so OnCloseEvent is raised but OnOKEvent is not.
            UIEventListener.Get(CancleBtn).onClick = OnClose;
        }

        private void OnOK(GameObject button)
        {
            // Copied before Close so the callback still runs after the window has closed.
            DelegateEvent onOK = OnOKEvent;
            Close();
            if (onOK != null)
            {
                onOK();
            }
        }
    }
}

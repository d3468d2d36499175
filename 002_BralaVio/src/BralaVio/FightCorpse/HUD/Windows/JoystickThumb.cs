/*
 * Moves a joystick thumb with one tracked touch and reports its offset as a vector scaled by
 * radius. OnPress(true) stores the current local position as center and remembers the touch id.
 * Update then follows that touch each frame, clamps the thumb within radius, and writes position
 * as the offset from center divided by radius. OnPress(false) snaps the thumb back and zeroes
 * position.
 */
using UnityEngine;
using BrateLix.HUD;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class JoystickThumb : MonoBehaviour {
	    public float radius=2.0f; 
	    public Vector3 scale = Vector3.one;

	    Plane mPlane;
	    Vector3 mLastPos;
	    public bool canMove = true;

	    private UIPanel mPanel;
	    private Vector3 center;

	    public Vector2 position;
	    public bool mPressed = false;
	    private int currentTouchID;
	    /// <summary>
	    /// Orange tint shown while pressed, with channels given as 0–1 fractions.
	    /// </summary>
	    private Color _thumbColor = new Color(255 / 255.0f, 109 / 255.0f, 15 / 255.0f);
	    public Color ThumbColor
	    {
	        get
	        {
	            return _thumbColor;
	        }
	        set
	        {
	            _thumbColor = value;
	        }
	    }

	    private UISprite thumbSprite;

	    /// <summary>
	    /// When there is no main camera, thumbSprite stays null and OnPress then ignores every
	    /// press.
	    /// </summary>
	    void Start () {
	        if(Camera.main==null){
	            return;
	        }
	        mLastPos = Vector3.zero;
	        thumbSprite = GetComponent<UISprite>();
	    }
        public ButtonPressDelegateEvent OnJoystickPressDelegateEvent;
	    public void OnPress(bool pressed)
	    {
	        if (thumbSprite == null)
	        {
	            return;
	        }
	        if (!enabled || !gameObject.activeInHierarchy)
	        {
	            return;
	        }
	        mPressed = pressed;
	        if (mPressed)
	        {
	            center = transform.localPosition;
	            thumbSprite.color = _thumbColor;
	            currentTouchID = UICamera.currentTouchID;
	        }
	        else
	        {
	            thumbSprite.color = Color.white;
	            transform.localPosition = center;
	            position = Vector2.zero;
	        }
            if (OnJoystickPressDelegateEvent != null)
            {
                OnJoystickPressDelegateEvent(pressed);
            }
	    }

	    void Update () {
	        if(mPressed&&canMove){
	            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.GetTouch(currentTouchID).pos);
	            mLastPos = ray.GetPoint(0.0f);
	            mLastPos.z = 0.0f;

	            transform.position = mLastPos;
	            float d = transform.localPosition.magnitude;
	            if (d > 0.0)
	            {
	                if(d>radius){
	                        // The clamp is around the parent origin, not center; with center at
	                        // zero, a thumb 3 units out with radius 2 is pulled to 2, giving
	                        // position length 1.
	                        transform.localPosition = Vector3.ClampMagnitude(transform.localPosition,radius);
	                }
	                position = new Vector2((transform.localPosition.x - center.x ) / radius,(transform.localPosition.y - center.y) / radius);
	            }
	            else
	            {
	                position = Vector2.zero;
	            }
	        }
	    }

  }
}

/*
 * Base for UI buttons that react to pointer down, drag and up. While pressed it shows a pressed
 * look on Icon, and it reports a completed tap only when the release lands inside the hit area.
 * The pressed look is a 1.2 scale of Icon, or the pressed sprite of the current stage skin when
 * Sprite_Button has entries. isPress follows the pointer while it is held, and isTouch is set on
 * an inside release and read once by _CheckTouch. Hit testing is left to subclasses through
 * CheckIn, whose base version rejects every point.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Image Icon;

    protected RectTransform Rect;

    /// <summary>
    /// Holds one normal/pressed sprite pair per stage skin. Sprite_Button is indexed by
    /// SkinIndex_Stage, so when it is non-empty it needs an entry for every stage skin index in
    /// use.
    /// </summary>
    [System.Serializable] public class class_Sprite_Button
    {
        public Sprite Sprite_1_Noraml;
        public Sprite Sprite_2_Pressed;
    }
    public class_Sprite_Button[] Sprite_Button;

    public bool isPress = false;
    protected bool isTouch = false;

    protected virtual void Awake()
    {
        Rect = GetComponent<RectTransform>();
    }

    protected virtual void Start()
    { }

    /// <summary>
    /// Calls Start every frame, so subclasses that size their hit area in Start keep it in step
    /// with scale and size changes.
    /// </summary>
    protected virtual void Update()
    {
        Start();
    }

    public virtual void OnPointerDown(PointerEventData touch)
    {
        if (Icon != null)
        {
            if (Sprite_Button.Length == 0)
            {
                Icon.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            }
            else
            {
                var idx = _Singleton<_Data>._Instance.SkinIndex_Stage;
                Icon.sprite = Sprite_Button[idx].Sprite_2_Pressed;
            }
        }
        
        isPress = true;
    }

    public virtual void OnPointerUp(PointerEventData touch)
    {
        if (Icon != null)
        {
            if (Sprite_Button.Length == 0)
            {
                Icon.transform.localScale = Vector3.one;
            }
            else
            {
                var idx = _Singleton<_Data>._Instance.SkinIndex_Stage;
                Icon.sprite = Sprite_Button[idx].Sprite_1_Noraml;
            }
        }

        isPress = false;

        // A release outside the hit area cancels the tap, as when the pointer is pressed and then
        // dragged off the button.
        if (CheckIn(touch.position) == false)
        {
            isTouch = false;
            return;
        }
        else
        {
            isTouch = true;
        }
    }

    /// <summary>
    /// Re-evaluates the pressed look on each drag event, so moving back inside restores it before
    /// release.
    /// </summary>
    public virtual void OnDrag(PointerEventData touch)
    {
        if (CheckIn(touch.position) == true)
        {
            isPress = true;

            if (Icon != null)
            {
                if (Sprite_Button.Length == 0)
                {
                    Icon.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                }
                else
                {
                    var idx = _Singleton<_Data>._Instance.SkinIndex_Stage;
                    Icon.sprite = Sprite_Button[idx].Sprite_2_Pressed;
                }
            }
        }
        else
        {
            if (Icon != null)
            {
                if (Sprite_Button.Length == 0)
                {
                    Icon.transform.localScale = Vector3.one;
                }
                else
                {
                    var idx = _Singleton<_Data>._Instance.SkinIndex_Stage;
                    Icon.sprite = Sprite_Button[idx].Sprite_1_Noraml;
                }
            }
            
            isPress = false;
        }
    }

    /// <summary>
    /// The base version never accepts a point, so a plain _Button never reports a tap.
    /// </summary>
    protected virtual bool CheckIn(Vector2 touch)
    {
        return false;
    }

    /// <summary>
    /// Consumes the tap: returns true once per inside release, then false until the next one.
    /// </summary>
    public bool _CheckTouch()
    {
        if (isTouch == false) return false;

        isTouch = false;
        return true;
    }

    /// <summary>
    /// Clears both flags so a press cut short by deactivation is not still reported when the button
    /// is enabled again.
    /// </summary>
    private void OnDisable()
    {
        isPress = false;
        isTouch = false;
    }
}

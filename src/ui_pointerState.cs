/*
 * Reports whether any current touch is over a UI element of the current EventSystem; it is false
 * when there are no touches or the input is mouse-only.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ui_pointerState : MonoBehaviour {

    public static bool isPointerOnUI{
        get
        {
            bool bl = false;
            foreach (Touch touch in Input.touches)
            {
                if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                {
                    bl = true;
                }
            }
            return bl;
        }
    }
}

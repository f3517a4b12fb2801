/*
 * Turns an on-screen button's pointer events into static events tagged with this button's
 * InputType. Down and up each fire once, and onButtonHandle fires every frame while the button is
 * held. Moving the pointer off the button clears the held state without raising the up event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerInput : MonoBehaviour,IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private float delay;
    private bool isDown;
    private float lastIsDownTime;

    public enum InputType
    {
        left,
        right,
        jump
    }
    public delegate void onButton(InputType it);
    public delegate void onButtonUp(InputType it);
    public delegate void onButtonDown(InputType it);

    /// <summary>
    /// These are static, so every button shares the same subscriber lists, and handlers tell
    /// buttons apart by the InputType argument.
    /// </summary>
    public static onButtonDown onButtonDownHandle;
    public static onButtonUp onButtonUpHandle;
    public static onButton onButtonHandle;
    public InputType inputType;

    void Update()
    {
		if(isDown)
		{
			// Invoking a delegate with no subscribers throws a NullReferenceException, so these
			// calls need at least one handler attached, such as an enabled PlayerController.
			onButtonHandle(inputType);
		}
    }

    // 当鼠标点击用户界面的时候 激活
    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        onButtonDownHandle(inputType);

        isDown = true;

        lastIsDownTime = Time.time;
    }
    // 当鼠标从用户界面抬起 激活
    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        onButtonUpHandle(inputType);
        isDown = false;
    }
    #endregion

    // 当鼠标离开游戏物体 激活
    #region IPointerExitHandler implementation

    public void OnPointerExit(PointerEventData eventData)
  {
    isDown = false;
  }

    #endregion

}

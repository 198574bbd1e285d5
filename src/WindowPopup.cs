/*
 * Base for every window here. isOpen gates opening and closing, so repeated calls don't refire
 * animator triggers. Opening activates the object and sets the show trigger. Closing only sets the
 * hide trigger and leaves the object active.
 */
using UnityEngine;

public class WindowPopup : MonoBehaviour
{
    public Animator animator;

    bool isOpen;

    public string showTriggerKey = "Show";
    public string closeTriggerKey = "Hide";


    public virtual void OpenWindow()
    {
        if(!isOpen)
        {
            gameObject.SetActive(true);
            animator.SetTrigger(showTriggerKey);
            isOpen = true;
        }
    }

    public virtual void OpenWindowFast(float speed = 2f)
    {
        if(!isOpen)
        {
            gameObject.SetActive(true);
            // This speed stays on the animator afterwards, since OpenWindow doesn't reset it; only
            // SetSpeedAnim changes it again.
            animator.speed = speed;
            animator.SetTrigger(showTriggerKey);
            isOpen = true;
        }
    }

    public virtual void SetSpeedAnim(float speed)
    {
        animator.speed = speed;
    }

    public virtual void CloseWindow()
    {
        if(isOpen)
        {
            animator.SetTrigger(closeTriggerKey);
            isOpen = false;
        }
    }


    public bool IsOpen()
    {
        return isOpen;
    }
}

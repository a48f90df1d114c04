/*
 * Base UI component whose handlers for UI events, drags, message boxes and check tips all do
 * nothing, so subclasses override only the ones they use.
 */
using UnityEngine;

public class UIController : MonoBehaviour, IUIController
{
    public virtual void OnCheckMessageTips(int type, bool bCheck, EBtnType btnType)
    {
    }

    public virtual void OnEnd(string name)
    {
    }

    public virtual void OnMessageBox(int index, EBtnType btnType)
    {
    }

    public virtual void OnUIDragEvent(string name, Vector2 Move)
    {
    }

    public virtual void OnUIDragEvent(string name, Vector2 delta, EUIEvent envent)
    {
    }

    public virtual void OnUIEvent(string name, EUIEvent envent)
    {
    }
}

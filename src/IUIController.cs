/*
 * Receives UI callbacks by element name: events, drags with or without an EUIEvent, message boxes
 * and check tips.
 */
using UnityEngine;

public interface IUIController
{
    void OnCheckMessageTips(int type, bool bCheck, EBtnType btnType);
    void OnEnd(string name);
    void OnMessageBox(int index, EBtnType btnType);
    void OnUIDragEvent(string name, Vector2 delta, EUIEvent envent);
    void OnUIDragEvent(string name, Vector2 Move);
    void OnUIEvent(string name, EUIEvent envent);
}

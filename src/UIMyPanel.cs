/*
 * Saves a UIPanel's local position and clip offset when made through Create, and ResetPosition
 * writes them back so the panel returns to that starting view. A null panel stores zeros, and
 * reset then does nothing.
 */
using UnityEngine;

public class UIMyPanel
{
    UIPanel _Panel;
    Vector3 _pos;
    Vector2 _offset;

    /// <summary>
    /// The constructor is private, so Create is the only way to build one.
    /// </summary>
    UIMyPanel(UIPanel p)
    {
        Init(p);
    }

    public static UIMyPanel Create(UIPanel p)
    {
        return new UIMyPanel(p);
    }

    void Init(UIPanel panel)
    {
        _Panel = panel;
        if (panel != null)
        {
            _pos = panel.transform.localPosition;
            _offset = panel.clipOffset;
        }
        else
        {
            _pos = Vector3.zero;
            _offset = Vector2.zero;
        }
    }

    public void ResetPosition()
    {
        if (_Panel != null)
        {
            _Panel.transform.localPosition = _pos;
            _Panel.clipOffset = _offset;
        }
    }
}

/*
 * Plays a sequence of textures frame by frame on the UITexture of the same GameObject. Begin finds
 * the UITexture, enables the component and shows the first frame. Update then advances one frame
 * every 1/FPS seconds, wrapping to the start when Loop is set and otherwise calling End. End
 * disables the component and fires the callback registered through SetEndEvent. AutoPlay makes
 * Start call Begin.
 */
using UnityEngine;

//帧动画
public class AnimationFrame : MonoBehaviour
{
    public delegate void OnEndDelegate();
    public int FPS = 20;
    public bool Loop = false;
    public bool AutoPlay = false;
    public Texture2D[] textures;

    private bool start = false;
    private int index = 0;
    private float time = 0;
    private UITexture uit;
    private OnEndDelegate onEndEvent;

    public void Destroy()
    {
        textures = null;
    }

    void Update()
    {
        if (start)
        {
            time += Time.deltaTime;
            if (time >= 1.0f / FPS)
            {
                time = 0;
                index++;
                if (index >= textures.Length)
                {
                    if (Loop == true)
                    {
                        index = 0;
                    }
                    else
                    {
                        End();
                    }
                }
                uit.mainTexture = textures[index];
            }
        }
    }

    void Start()
    {
        if (AutoPlay)
        {
            Begin();
        }
    }

    public void Begin()
    {
        if (uit == null)
            uit = GetComponent<UITexture>();
        if (!enabled)
            enabled = true;
        index = 0;
        time = 0;
        start = true;
        uit.mainTexture = textures[index];
    }

    public void End()
    {
        // Parks index on the last frame, so the texture assignment Update makes after calling End
        // still reads a valid element once index has run past the array.
        index = textures.Length-1;
        time = 0;
        start = false;
        enabled = false;

        if (onEndEvent != null)
            onEndEvent();
    }

    public void SetEndEvent(OnEndDelegate _event)
    {
        onEndEvent = _event;
    }
}

/*
 * Starts a movie and reports its end through a callback. Play stores the callback; once a subclass
 * sets bStart, FixedUpdate polls IsEnd, and the first true result sets bEnd, invokes the callback
 * and destroys the component. IsEnd returns true in both subclasses, so each ends on the first
 * FixedUpdate after Play.
 */
using UnityEngine;

public class MovieBase : MonoBehaviour
{

    public delegate void OnMovieEndEvent();
    OnMovieEndEvent onMovieEnd = null;
    protected bool bStart = false;
    protected bool bEnd = false;

    public virtual void Play(OnMovieEndEvent OnMovieEnd = null)
    {
        this.onMovieEnd = OnMovieEnd;
    }

    void OnEnd(OnMovieEndEvent OnMovieEnd)
    {
        bEnd = true;
        if (onMovieEnd != null)
        {
            onMovieEnd();
        }
        GameObject.Destroy(this);
        System.GC.Collect();
    }

    public virtual bool IsEnd()
    {
        return true;
    }

    private void FixedUpdate()
    {
        UpdateMovie();
    }

    void UpdateMovie()
    {
        // bEnd makes the callback fire only once.
        if (bStart == true && bEnd == false && IsEnd() == true)
        {
            OnEnd(onMovieEnd);
        }
    }
}

public class MyMovieMobile : MovieBase
{
    public override void Play(OnMovieEndEvent OnMovieEnd = null)
    {
        base.Play(OnMovieEnd);
        // On other platforms nothing is shown, and the movie just counts as started.
        if (Application.isMobilePlatform)
            Handheld.PlayFullScreenMovie("myassets/" + Platform.AssetsBundleFolder() + "/" + Platform.StartMovieName, Color.black, FullScreenMovieControlMode.CancelOnInput);
        bStart = true;
        bEnd = false;
    }

    public override bool IsEnd()
    {
        return true;
    }
}

public class MyMovie : MovieBase
{
    public override void Play(OnMovieEndEvent OnMovieEnd = null)
    {
        bStart = true;
        bEnd = false;
        base.Play(OnMovieEnd);
    }
}

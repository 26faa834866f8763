// Stand-in for the NGUI interface kit, written from the game's calls: widgets, buttons with their
// click sound, the input field, the sprite animation and two tweens. Nothing is drawn; host's
// `show` lists the widgets, and a click's sound is reported on the console.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
    readonly MonoBehaviour target;
    readonly string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute() => Engine.Send(target, methodName);
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>A click: the delegates run, then the button's sound plays.</summary>
    public void OnClick()
    {
        foreach (var d in onClick.ToList()) d.Execute();
        GetComponent<UIPlaySound>()?.Play();
    }
}

public class UIPlaySound : MonoBehaviour
{
    public float volume = 1;
    internal void Play() => Engine.Report($"click sound at volume {volume}");
}

public class UIWidget : MonoBehaviour
{
    public int width = 100, height = 100;
    public Color color = Color.white;
    public float alpha { get => color.a; set => color.a = value; }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1;

    /// <summary>The placeholder art has no native size to take.</summary>
    public void MakePixelPerfect() { }
}

public class UI2DSprite : UIWidget { }

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIEventListener : MonoBehaviour { }

public class UIRoot : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera => FindObjectOfType<UICamera>()?.GetComponent<Camera>();
}

/// <summary>One run through the atlas's sprite names that begin with namePrefix, from the first.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    /// <summary>The atlas's place: the sprite names that host gives.</summary>
    public static readonly List<string> atlas = new List<string>();
    public string namePrefix = "";
    public int framesPerSecond = 30;
    List<string> frames = new List<string>();
    float delta;
    int index;
    bool playing;

    public void Play()
    {
        frames = atlas.Where(n => n.StartsWith(namePrefix, StringComparison.Ordinal)).OrderBy(n => n, StringComparer.Ordinal).ToList();
        index = 0;
        delta = 0;
        playing = frames.Count > 0;
        if (playing) GetComponent<UISprite>().spriteName = frames[0];
    }

    public void Pause() => playing = false;

    void Update()
    {
        if (!playing) return;
        delta += Time.deltaTime;
        if (delta < 1f / framesPerSecond) return;
        delta -= 1f / framesPerSecond;
        if (++index < frames.Count) GetComponent<UISprite>().spriteName = frames[index];
        else playing = false;
    }
}

/// <summary>Moves its factor from 0 to 1 (forward) or back over duration seconds.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.3f;
    float factor;
    int direction;

    public void PlayForward() => direction = 1;
    public void PlayReverse() => direction = -1;

    void Update()
    {
        if (direction == 0) return;
        factor = Math.Clamp(factor + direction * Time.unscaledDeltaTime / duration, 0, 1);
        Apply(factor);
        if (factor == 0 || factor == 1) direction = 0;
    }

    protected abstract void Apply(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float factor) => transform.localPosition = from + (to - from) * factor;
}

/// <summary>Forward fades the widget in, reverse fades it out.</summary>
public class TweenAlpha : UITweener
{
    protected override void Apply(float factor) => GetComponent<UIWidget>().alpha = factor;
}

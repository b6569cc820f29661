// Stands in for NGUI, the game's UI library: widgets that hold their values (nothing is drawn), UIPanel's clip rect,
// TypewriterEffect (shows its text at once), UICamera's current camera, and EventDelegate (calls by reflection).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text { get; set; } = "";
    public Color color { get; set; } = Color.white;
    public bool applyGradient { get; set; }
    public Color gradientTop { get; set; } = Color.white;
    public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f);
}

public class UISprite : MonoBehaviour
{
    public string spriteName { get; set; } = "";
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public float alpha { get; set; } = 1f;
    public Color color { get; set; } = Color.white;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture { get; set; }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
}

public class UIPanel : MonoBehaviour
{
    public int depth { get; set; }
    public Vector2 clipOffset { get; set; }
    public Rect clipRect { get; private set; }
    public void SetRect(float x, float y, float width, float height) => clipRect = new Rect(x, y, width, height);
}

public class SpringPanel : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
    public string normalSprite { get; set; } = "";
}

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;
}

/// <summary>Shows mFullText on the UILabel of its object, all at once, when enabled and whenever the text changes.</summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public string mFullText = "";
    string shown;

    void OnEnable() => Show();
    void Update() { if (shown != mFullText) Show(); }
    void Show()
    {
        shown = mFullText;
        GetComponent<UILabel>().text = mFullText;
    }
}

public class EventDelegate
{
    public class Parameter
    {
        public object value { get; set; }
    }

    MonoBehaviour mTarget;
    string mMethodName;
    Parameter[] mParameters;

    public MonoBehaviour target { get => mTarget; set { mTarget = value; mParameters = null; } }
    public string methodName { get => mMethodName; set { mMethodName = value; mParameters = null; } }
    /// <summary>One Parameter for each parameter of the target's method (none while target or method is unknown).</summary>
    public Parameter[] parameters
    {
        get
        {
            if (mParameters == null)
            {
                var m = Method();
                mParameters = new Parameter[m == null ? 0 : m.GetParameters().Length];
                for (int i = 0; i < mParameters.Length; i++) mParameters[i] = new Parameter();
            }
            return mParameters;
        }
    }

    MethodInfo Method()
    {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
        for (var t = mTarget.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == mMethodName) return m;
        return null;
    }

    /// <summary>Calls the target's method with the parameter values; false when there is nothing to call.</summary>
    public bool Execute()
    {
        var m = Method();
        if (m == null) return false;
        var ps = parameters;
        var args = new object[m.GetParameters().Length];
        for (int i = 0; i < args.Length && i < ps.Length; i++) args[i] = ps[i].value;
        m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d?.Execute();
    }
}

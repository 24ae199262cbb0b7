// Stand-in for the NGUI UI kit: widgets are MonoBehaviours that keep their values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>Sizes the widget to its art; the art is blank here, so the size stays.</summary>
	public void MakePixelPerfect()
	{
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Flip
	{
		Nothing,
		Horizontally,
		Vertically,
		Both
	}

	public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
	public string spriteName = string.Empty;
	public UIAtlas atlas;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;
}

public class UIAtlas : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

/// <summary>What the player types; onChange runs after each change (see the player's type command).</summary>
public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
	public System.Collections.Generic.List<EventDelegate> onChange = new System.Collections.Generic.List<EventDelegate>();
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UITable : MonoBehaviour
{
	public bool repositionNow;
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
}

/// <summary>Keeps the lines added, newest last.</summary>
public class UITextList : MonoBehaviour
{
	public System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();

	public void Add(string text)
	{
		lines.Add(text);
	}
}

/// <summary>One tooltip for the whole UI: Show keeps the text until Hide.</summary>
public class UITooltip : MonoBehaviour
{
	public static string shownText;

	public static void Show(string text)
	{
		shownText = text;
	}

	public static void Hide()
	{
		shownText = null;
	}
}

using UnityEngine;

/// <summary>Helpers for NGUI widgets.</summary>
public static class NguiUtil
{
	public static void SetColor(UIWidget[] widgets, Color color)
	{
		foreach (UIWidget w in widgets)
			w.color = color;
	}

	public static void SetSprite(this UISprite sprite, SpriteInfo info)
	{
		sprite.spriteName = info.spriteName;
		sprite.width = info.width;
		sprite.height = info.height;
	}

	/// <summary>Scales the widget to the given size; the art is not animated here, so it takes the size at once.</summary>
	public static void TweenSize(UIWidget widget, float scale, int speed, bool ignoreTimeScale = false)
	{
		widget.transform.localScale = new Vector3(scale, scale, 1f);
	}
}

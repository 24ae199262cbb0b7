using UnityEngine;
using System.Collections.Generic;

/// <summary>The mall's item keys: the wallpapers and tile backs it sells.</summary>
public class P5UI_210_Mall : MonoBehaviour
{
	public static List<string> wallpaper = new List<string> { "PICITD02", "PICITD03", "PICITD04" };
	public static List<string> tileback = new List<string> { "PICITP02", "PICITP03" };
}

/// <summary>Start-up state shared by the scenes.</summary>
public static class MjInit
{
	public static bool audioLoaded;
}

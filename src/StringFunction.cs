/// <summary>Text formats shared by the screens.</summary>
public static class StringFunction
{
	/// <summary>
	/// Coins in short form: grouped digits below 100,000, then thousands, millions and billions
	/// with up to two decimals, e.g. 2,500, 150K, 2.5M.
	/// </summary>
	public static string MjCoinString(this long coin)
	{
		long size = coin < 0 ? -coin : coin;
		if (size >= 1000000000)
			return (coin / 1e9).ToString("0.##") + "B";
		if (size >= 1000000)
			return (coin / 1e6).ToString("0.##") + "M";
		if (size >= 100000)
			return (coin / 1e3).ToString("0.##") + "K";
		return coin.ToString("N0");
	}

	public static string MjCoinString(this int coin)
	{
		return ((long)coin).MjCoinString();
	}
}

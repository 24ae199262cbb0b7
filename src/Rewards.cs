/// <summary>What a reward is: a currency (0) or an item; Coin, Stone and Exp name the mission rewards.</summary>
public enum RewardType
{
	currency = 0,
	item,
	pet,
	Coin,
	Stone,
	Exp
}

public enum MailType
{
	None,
	WebPage,
	Receive,
	HaveReceive
}

/// <summary>A price: an amount of one currency.</summary>
public class ItemCost
{
	public InGameCurrency currency;
	public long amount;

	public ItemCost(InGameCurrency currency, long amount)
	{
		this.currency = currency;
		this.amount = amount;
	}
}

/// <summary>A reward the server gave; collect credits a currency reward to the save.</summary>
public class ClientReward
{
	public RewardType type;
	public int rewardEnum;
	public string rewardString;
	public int amount;

	public void collect()
	{
		if (type == RewardType.currency)
			MjSave.earnCurrency((InGameCurrency)rewardEnum, amount);
	}
}

/// <summary>A sprite name with the size to show it at.</summary>
public class SpriteInfo
{
	public string spriteName;
	public int width;
	public int height;

	public SpriteInfo(string spriteName, int width, int height)
	{
		this.spriteName = spriteName;
		this.width = width;
		this.height = height;
	}
}

using UnityEngine;
using ZallaDexLogin;

public class TitleSprite : MBehaviour {
	public UISprite back;
	public UISprite sprite;
	string trophy;

	public void Setup(string _trophy) {
		trophy = _trophy;
		sprite.spriteName = trophy;
		back.spriteName = MjConfig.Instance.titleBack[trophy];
		// Greys out a title not owned; an owned one, reused, gets its full colour back.
		if (GameServer.ItemList[trophy] == null) {
			sprite.color = Color.gray;
			back.color = Color.gray;
		} else {
			sprite.color = Color.white;
			back.color = Color.white;
		}
	}

	void OnPress(bool pressed) {
		if (pressed) {
			UITooltip.Show(TextLocalization.Language.text(trophy));
		}
	}
}

using UnityEngine;
using ZallaDexLogin;

public class TitleSprite : MBehaviour {
	public UISprite back;
	public UISprite sprite;
	string title;

	public void Setup(string _title) {
		title = _title;
		sprite.spriteName = title;
		back.spriteName = MjConfig.Instance.titleBack[title];
		// Greys out a title not owned; an owned one, reused, gets its full colour back.
		if (GameServer.ItemList[title] == null) {
			sprite.color = Color.gray;
			back.color = Color.gray;
		} else {
			sprite.color = Color.white;
			back.color = Color.white;
		}
	}

	void OnPress(bool pressed) {
		if (pressed) {
			UITooltip.Show(TextLocalization.Language.text(title));
		}
	}
}

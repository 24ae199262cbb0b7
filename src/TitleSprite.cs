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
		// Only greys out; a sprite is never reset to full colour here.
		if (GameServer.ItemList[trophy] == null) {
			sprite.color = Color.gray;
			back.color = Color.gray;
		}
	}

	void OnPress(bool pressed) {
		if (pressed) {
			UITooltip.Show(TextLocalization.Language.text(trophy));
		}
	}
}

/*
 * One room row in the room list. Setup fills its labels from the room's JSON and keeps that JSON
 * in data, which is read again on release and by ShowPlayers. Slots n1 to n4 hold the player
 * entries, and a present n4 marks the room as full. Press and drag handlers grey the sprite while
 * it is held and cancel the tap if the finger moved.
 */
using UnityEngine;
using SimpleJSON;
using System.Linq;
using DarkTonic.MasterAudio;

public class MjRoomItem : MBehaviour {

    public UILabel availLable;
    public UILabel roundLabel;
    public UILabel timeLabel;
    public UILabel playerCountLabel;
    public UISprite dim;

    private UISprite _mySprite;
    private bool toGetSprite = true;
    /// <summary>
    /// Fetches the sprite and its original colours on first use, whether that happens in Awake or
    /// in an earlier access.
    /// </summary>
    private UISprite mySprite
    {
        get
        {
            if (toGetSprite)
                GetSprite();
            return _mySprite;
        }
    }

    void Awake()
    {
        if (toGetSprite)
            GetSprite();
    }

    private bool isDragged = false;
    private float origSize;
    private Color origColor;
    private Color greyColor;
    private JSONClass data;

    public void Setup(JSONClass json)
    {
        data = json;
        // A host value of 1 marks a public room; any other value is later compared with friend
        // ids, so it is the host's user id.
        availLable.text = TextLocalization.Language.text(json["host"].AsInt == 1 ? "public" : "private");
        // A room type other than 11, 12 or 13 leaves roundLabel with whatever text it had, which
        // can belong to an earlier room because rows are reused.
        switch (json["roomType"].AsInt)
        {
            case 11:
                roundLabel.text = TextLocalization.Language.text("1game");
                break;
            case 12:
                roundLabel.text = TextLocalization.Language.text("2game");
                break;
            case 13:
                roundLabel.text = TextLocalization.Language.text("4game");
                break;
        }
        // The localization key is the time limit followed by sec; for example, 30 becomes 30sec.
        timeLabel.text = TextLocalization.Language.text(json["timeLimit"] + "sec");
        if (json["n4"] != null)
        {
            dim.enabled = true;
            // A full room is dimmed and cannot be pressed.
            collider.enabled = false;
            playerCountLabel.text = TextLocalization.Language.text("fullRoom");
        }
        else
        {
            dim.enabled = false;
            collider.enabled = true;
            // Slots fill in order, so the first missing slot tells how many players are still
            // needed: no n2 means three.
            if (json["n2"] == null)
            {
                playerCountLabel.text = TextLocalization.Language.text("need3");
            }
            else if (json["n3"] == null)
            {
                playerCountLabel.text = TextLocalization.Language.text("need2");
            }
            else
            {
                playerCountLabel.text = TextLocalization.Language.text("need1");
            }
        }

        this.SetActive(true);
    }

    private void GetSprite()
    {
        // The flag is cleared before mySprite is read below, so the getter does not call GetSprite
        // again.
        toGetSprite = false;
        _mySprite = this.GetComponent<UISprite>();

        origSize = this.transform.localScale.x;
        origColor = mySprite.color;
        // Each colour channel is halved and alpha is set to full; for example, white (1,1,1)
        // presses to (0.5,0.5,0.5,1).
        greyColor = new Color(origColor.r * .5f, origColor.g * .5f, origColor.b * .5f, 1);
    }

    private void OnDrag(Vector2 delta)
    {
        // Only the first drag event restores the colour; later ones just keep the flag set.
        if (!isDragged)
        {
            mySprite.color = origColor;
        }
        isDragged = true;
    }

    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            mySprite.color = greyColor;

            isDragged = false;
        }
        else
        {
            // A release after dragging counts as a scroll, not a tap, so it does nothing.
            if (isDragged)
            {
                return;
            }

            mySprite.color = origColor;

            MasterAudio.PlaySoundAndForget("Click");

            // A full room does nothing. Public rooms and rooms hosted by a friend are joined at
            // once, and any other room first asks to add the host as a friend.
            if (data["n4"] == null)
            {
                var host = data["host"].AsInt;
                MjGameControl.host = host;
                if (host == 1)
                {
                    MjGameControl.PrepareMultiplayer(GameMode.CustomMatch);
                    MjGameControl.instance.JoinGame(data);
                }
                else if (ZallaDexLogin.GameServer.FriendList.Any(friend => friend.id == host))
                {
                    MjGameControl.PrepareMultiplayer(GameMode.CustomMatch);
                    MjGameControl.instance.JoinGame(data);
                }
                else
                {
                    // add host
                    ConfirmationWindow.Create(TextLocalization.Language.text("addHost"), OnAddHost);
                }
            }
        }
    }
    void OnAddHost(bool confirm)
    {
        if (confirm)
        {
            Loading.Show();
            // Sends the host id from the stored room data as a string; no join follows here.
            ZallaDexLogin.GameServer.friendQuery(ZallaDexLogin.FriendAction.add, (string)data["host"], OnInviteSent);
        }
    }

    void OnInviteSent(string error, string message)
    {
        // Only hides the overlay; the result is not checked.
        Loading.Hide();
    }

    public void ShowPlayers()
    {
        // Builds a ' ; '-separated list from n2 to n4, so n2=A and n3=B gives 'A ; B'; n1 is
        // passed separately as the host.
        string _players = string.Empty;
        if (data["n2"] != null)
        {
            _players = data["n2"];
        }
        if (data["n3"] != null)
        {
            _players = _players + " ; " + data["n3"];
        }
        if (data["n4"] != null)
        {
            _players = _players + " ; " + data["n4"];
        }
        MjRoomList.instance.showPlayer.Setup(data["n1"], _players);
	}
}

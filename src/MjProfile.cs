/*
 * Fills the profile screen when it is enabled and links the account to Facebook or Google through
 * GameServer. OnEnable hides the bind button for any service that is already linked, shows the
 * server profile picture if one is loaded, and writes a multi-line stats block. Binding shows the
 * loading overlay first. The Facebook path then chains a 100-coin earn request, so on success the
 * overlay is hidden by CoinAdded rather than by fbBound.
 */
using UnityEngine;
using System.Linq;
using System.Text;
using ZallaDexLogin;

public class MjProfile : MonoBehaviour {

    public UILabel playerStats;
    public UITexture profilePic;

    public GameObject fbBindButton;
    public GameObject gBindButton;

    void OnEnable()
    {
        if (GameServer.playerInfo.fbID.Length > 0)
        {
            fbBindButton.SetActive(false);
        }

        if (GameServer.playerInfo.googleID.Length > 0)
        {
            gBindButton.SetActive(false);
        }

        Texture2D pic = GameServer.ProfilePic;
        if (pic != null)
        {
            profilePic.mainTexture = pic;
        }

        // Each stat is a localized caption line followed by its value on the next line, indented
        // by three spaces.
        StringBuilder builder = new StringBuilder();
        builder.Append(TextLocalization.Language.text("playerName"));
        builder.Append("\n   ");
        builder.Append(MjSave.instance.playerName);
        builder.Append("\n");
        builder.Append(TextLocalization.Language.text("playerLvl"));
        builder.Append("\n   ");
        builder.Append(MjSave.instance.level.ToString("N0"));
        builder.Append("\n");
        builder.Append(TextLocalization.Language.text("xp"));
        builder.Append("\n   ");
        // The XP line reads current/threshold, with the threshold taken from the server's xphi
        // stat; for example, xp 1234 with xphi 5000 prints 1,234/5,000 under a culture that groups
        // digits with commas.
        int xp = GameServer.playerStats["xphi"].AsInt;
        builder.Append(MjSave.instance.xp.ToString("N0"));
        builder.Append('/');
        builder.Append(xp.ToString("N0"));


        builder.Append("\n");
        builder.Append(TextLocalization.Language.text("topCoin"));
        builder.Append("\n   ");
        builder.Append(StringFunction.MjCoinString(MjSave.instance.topCoin));
        builder.Append("\n");
        builder.Append(TextLocalization.Language.text("topPoint"));
        builder.Append("\n   ");
        builder.Append(MjSave.instance.topPoint.ToString("N0"));
        builder.Append("\n");
        builder.Append(TextLocalization.Language.text("winCount"));
        builder.Append("\n   ");
        builder.Append(MjSave.instance.win.ToString("N0"));
        playerStats.text = builder.ToString();
    }

    public void bindFB()
    {
        Loading.Show();
        GameServer.bindFB(fbBound);
    }

    private void fbBound(string error, string message)
    {
        if (error != null)
        {
            Loading.Hide();
            return;
        }

        fbBindButton.SetActive(false);
        // The reward is requested from the server first; the local balance is credited only in
        // CoinAdded, once this request succeeds.
        GameServer.statsQuery(new StatsQuery(StatsAction.earn, "coin", 100L), CoinAdded);
    }

    private void CoinAdded(string error, string message)
    {
        Loading.Hide();
        if (error != null)
        {
            return;
        }

        // Credits locally the 100 coins the server has just granted, then announces them.
        MjSave.earnCurrency(InGameCurrency.coin, 100);
        TextEffect.Notice(TextLocalization.Language.text("getCoin") + StringFunction.MjCoinString(100));
    }

    public void bindG()
    {
        Loading.Show();
        GameServer.bindG(GBound);
    }

    private void GBound(string error, string message)
    {
        // The Google bind has no reward step, so the overlay is hidden straight away.
        Loading.Hide();
        if (error != null)
        {
            return;
        }

        gBindButton.SetActive(false);
    }
}

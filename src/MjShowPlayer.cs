/*
 * Fills the host and player labels of the player popup, then shows it.
 */
using UnityEngine;

public class MjShowPlayer : MBehaviour {

    public UILabel host;
    public UILabel players;

    public void Setup(string _host, string _players) {
        host.text = _host;
        players.text = _players;
        this.SetActive(true);
	}
}

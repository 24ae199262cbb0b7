/*
 * Pressing plays "Click", tints this sprite brown, turns each neighbour white and has
 * boardController show this button's leaderboard type; the default button only starts brown.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class LeaderBoardBoardButton : MonoBehaviour {
	public UISprite mySprite;
	static Color brown = new Color(0.882353f, 0.784314f, 0.588235f);
	
	public LeaderBoardController boardController;
	
	public leaderboardType type;
	public bool defaultButton;
	
	/// <summary>
	/// Every entry must be assigned, since select calls deselect on each one.
	/// </summary>
	public LeaderBoardBoardButton[] neigbor = new LeaderBoardBoardButton[2];
	
	void Start(){
	
		if(defaultButton)
			mySprite.color = brown;
	}
	
	void OnPress(bool pressed){
		if(pressed){
			MasterAudio.PlaySoundAndForget("Click");
			select();
		}
	}
	
	public void deselect(){
		mySprite.color = Color.white;
		
	}
	public void select(){
		mySprite.color = brown;
		foreach(LeaderBoardBoardButton neighbour in neigbor){
			neighbour.deselect();
		}
		boardController.showBoard(type);
	}
}

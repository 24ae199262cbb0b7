/*
 * Searches for friends through GameServer and shows the results in GameServer.FriendSearched
 * through a fixed pool of buttons. The pool acts as a sliding window that starts at start. Update
 * watches the scroll position and moves the window one row at a time. Each step shifts the panel
 * 90 units back and the clip offset 90 forward, so the view stays in place while the data moves.
 * OpenScrollView resets the window to the top.
 */
using UnityEngine;
using ZallaDexLogin;

public class SearchFriendPanel : MonoBehaviour {

	public UIPanel myPanel;
	public Transform panelTrans;
	private int start = 0;
	public UIInput m_SearchInput;
	public GameObject m_DataScrollView;
	public GameObject m_emptyDataMessage;

	public FriendButt[] buttons = new FriendButt[6];

	void OnEnable() {
		OpenScrollView(false);
	}
	
	void Update() {
		// Past 170 the list has scrolled a row down; below 50 it has scrolled back up, but only
		// while earlier results are hidden.
		if (panelTrans.localPosition.y > 170) {
			flipDown();
		}
		else if (panelTrans.localPosition.y < 50) {
			if (start > 0) {
				flipUp();
			}
		}
	}
	
	void flipDown() {
		// Stops once the last result is in the last button, so start never exceeds Length minus
		// buttons.Length.
		if (start + buttons.Length >= GameServer.FriendSearched.Length) {
			return;
		}
		start++;
		SetDataToButton();
		
		// Undoes one row of scroll, which assumes rows are 90 units apart.
		panelTrans.localPosition -= new Vector3(0, 90, 0);
		myPanel.clipOffset += new Vector2(0, 90);
	}
	
	void flipUp() {
		start--;
		SetDataToButton();
		
		panelTrans.localPosition += new Vector3(0, 90, 0);
		myPanel.clipOffset -= new Vector2(0, 90);
	}

	public void OnSearchButtonClick()
	{
		string searchNamePart = m_SearchInput.value;
		Loading.Show ();
		GameServer.friendQuery(FriendAction.search, searchNamePart, OnSearchFinish);
	}

	void OnSearchFinish(string error, string message)
	{
		Loading.Hide ();
		// A successful search with no results shows the empty message, the same as an error.
		if (error == null) {
			OpenScrollView(GameServer.FriendSearched.Length > 0);
			return;
		}

		OpenScrollView (false);
	}

	void SetDataToButton() {
		for (int i = 0; i < buttons.Length; i++) {
			// With 8 results, 6 buttons and start 2, buttons show results 2 to 7; any button past
			// the end is disabled.
			if (start + i < GameServer.FriendSearched.Length) {
				Friend _friend = GameServer.FriendSearched[start + i];
				buttons[i].Setup(_friend, FriendPanelType.Search);
			}
			else {
				buttons[i].disable();
			}
		}
	}

	public void OnDataModify()
	{
		OpenScrollView (false);
	}

	private void OpenScrollView(bool iOpen)
	{
		if (iOpen) {
			m_DataScrollView.SetActive(true);
			m_emptyDataMessage.SetActive(false);
			
			// Each new result set starts at the top with the scroll and clip offset reset.
			start = 0;
			SetDataToButton();
			
			panelTrans.localPosition = new Vector3(0, 0, 0);
			myPanel.clipOffset = new Vector2(0, 0);
		}
		else {
			m_DataScrollView.SetActive(false);
			m_emptyDataMessage.SetActive(true);
		}
	}
}

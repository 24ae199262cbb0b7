/*
 * Singleton panel that asks MultiplayerNetwork for the room list each time it is enabled. It shows
 * one MjRoomItem per room, reusing rows created earlier and cloning the template for the rest.
 */
using UnityEngine;
using ZalladexConnection;
using SimpleJSON;

public class MjRoomList : MBehaviour {

    public static MjRoomList instance;
    public UIPanel panel;
    public MjRoomItem template;
    public MjShowPlayer showPlayer;

    Vector3 startPos;
    Vector2 startOffset; 

    void Awake()
    {
        instance = this;

        startPos = transform.localPosition;
        startOffset = panel.clipOffset;
    }

	public void OnEnable () {
        Loading.Show();
        MultiplayerNetwork.instance.ListRoom(OnRoomRetreived);
	}

    MjRoomItem[] roomList = new MjRoomItem[0];

    void OnRoomRetreived(JSONClass json)
    {
        Loading.Hide();
        // When the server returns no rooms and rows exist, they are hidden, and the early return
        // leaves roomList and the scroll position unchanged.
        if (json["rooms"].Count == 0 && roomList.Length > 0)
        {
            GoUtil.SetActive(roomList, false);
            return;
        }
        MjRoomItem[] newList = new MjRoomItem[json["rooms"].Count];
        for (int i = 0; i < newList.Length; ++i)
        {
            if (i >= roomList.Length)
            {
                newList[i] = Instantiate(template);
                newList[i].transform.parent = template.transform.parent;
                newList[i].transform.localScale = template.transform.localScale;
                // Each new row sits 120 units below the template per index, so row 3 is at the
                // template's y minus 360.
                newList[i].transform.localPosition = template.transform.localPosition + Vector3.up * -120 * i;
            }
            else
            {
                newList[i] = roomList[i];
            }
            newList[i].Setup((JSONClass)json["rooms"][i]);
        }
        for (int j = newList.Length; j < roomList.Length; ++j)
        {
            roomList[j].SetActive(false);
        }

        // Rows hidden above are dropped from the array, so a later, longer list clones new rows
        // for those indices.
        roomList = newList;

        // Scrolls back to the top by restoring the position and clip offset saved in Awake.
        transform.localPosition = startPos;
        panel.clipOffset = startOffset;
    }
}

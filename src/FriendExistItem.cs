/*
 * Drives one row of a friend list. Init and Init1 bind its buttons, and SetItem fills the row from
 * one friend's data and requests the profile picture. Clicks on delete or accept pass the row's
 * stored key to callbacks from the owner, while send opens the mail writer with that key.
 */
using UnityEngine;
using System;
using ZallaDexLogin;

public class FriendExistItem : MonoBehaviour
{
    public UITexture m_Head;            // 頭像
    public SpriteNumber m_Level;        // 等級
    public UILabel m_FriendName;        // 朋友名
    public UILabel m_LastTime;          // 幾小時前上線

    // 刪除朋友按鈕GameObject
    public GameObject m_DelButton;

    public Texture m_BasisHead;
    public GameObject m_SendButton;     // 寄送訊息GameObject    
    public GameObject m_AgreeButton;     // 接受好友邀請GameObject    
    public UI_WriteMail m_WriteMail;       // 寄送訊息腳本    
    public AudioContorl m_AudioContor;                            //通訊錄進推撥音效

    private string m_fbid;              // 朋友Fbid
    private string m_key;
    /// <summary>
    /// Assigning onClick replaces any earlier handler, so running Init again on a reused row never
    /// stacks listeners; the callback is read at click time.
    /// </summary>
    public void Init(Action<string> i_callBack)
    {
        UIEventListener.Get(this.m_SendButton).onClick = this.OnSendClick;
        UIEventListener.Get(this.m_DelButton).onClick = this.OnDelClick;
        this.d_OnDelClick = i_callBack;
    }
    public void Init1(Action<string> i_callback1)
    {
        UIEventListener.Get(this.m_AgreeButton).onClick = this.OnAgreeClick;
        this.d_OnAgreeClick = i_callback1;
    }
    public void SetItem(string i_fbid, int i_level, string i_name, DateTime i_time,string i_key,int i_friendship)
    {
        this.gameObject.SetActive(true);
        // Set before the picture request because its callback compares against this value to drop
        // replies for an earlier friend.
        this.m_fbid = i_fbid;
        // The picture arrives asynchronously; one for an earlier friend of a recycled row is dropped.
        GameServer.LoadFbProfilePic(i_fbid, (error, pic) => { if (this.m_fbid == i_fbid) this.OnLoadFbPicture(error, pic); });
        this.m_Level.SetNumber(i_level.ToString());
        this.m_FriendName.text = i_name;
        this.OnTimeCalculation(i_time);
        this.OnConfirmFriend(i_friendship);
        this.m_key = i_key;
    }
    private void OnLoadFbPicture(string error, Texture2D pic)
    {
        // A null friend id falls back to the default head texture.
        if (this.m_fbid == null)
        {
            this.m_Head.mainTexture = this.m_BasisHead;
        }
        else
        {
            this.m_Head.mainTexture = pic;
        }
    }
    private void OnConfirmFriend(int i_friendship)
    {
        // Zero shows accept in place of send; any other value shows send and hides accept.
        if (i_friendship == 0)
        {
            this.m_AgreeButton.SetActive(true);
            this.m_SendButton.SetActive(false);
        }
        else
        {
            this.m_AgreeButton.SetActive(false);
            this.m_SendButton.SetActive(true);
        }
    }
    private void OnTimeCalculation(DateTime i_time)
    {
        // Minutes between the given time and the current local time moved back twelve hours; the
        // label uses days, hours or minutes, rounded by the "0" format.
        double elapsed = (DateTime.Now.AddHours(-12) - i_time).TotalMinutes;
        // For example, 3000 minutes gives 3000 / 1440 ≈ 2.08, shown as 2 days, and 200 minutes
        // takes the hours branch and shows 3.
        if (elapsed >= 1440)
        {
            elapsed = elapsed / 1440;
            this.m_LastTime.text = TextLocalization.Language.text("less") + elapsed.ToString("0") + TextLocalization.Language.text("daysAgo");

        }
        else if (elapsed >= 60 && elapsed < 1440)
        {
            elapsed = elapsed / 60;

            this.m_LastTime.text = TextLocalization.Language.text("less") + elapsed.ToString("0") + TextLocalization.Language.text("hoursAgo");
        }
        else if (elapsed < 60)
        {
            this.m_LastTime.text = TextLocalization.Language.text("less") + elapsed.ToString("0") + TextLocalization.Language.text("minutesAgo"); 
        }
    }
    // 關閉此朋友好友可之訊息
    public void CloseUI()
    {
        this.gameObject.SetActive(false);
    }
    // 刪除朋友按鈕委任事件
    private Action<string> d_OnDelClick;

    // 當刪除朋友按鈕被点击后要執行的方法
    private void OnDelClick(GameObject i_go)
    {
        if (this.d_OnDelClick != null)
        {
            // The key stored by SetItem, not the friend id, identifies the friend to the callback.
            this.d_OnDelClick.Invoke(this.m_key);
        }
    }
    //寄送訊息 按鈕委任事件
    private void OnSendClick(GameObject i_go)
    {
        this.m_AudioContor.instance.PlaySound(5);
        this.m_WriteMail.OpenUI(this.m_key);
    }
    //接受好友邀請 按鈕委任事件
    private Action<string> d_OnAgreeClick;
    private void OnAgreeClick(GameObject i_go)
    {
        if (this.d_OnAgreeClick != null)
        {
            this.d_OnAgreeClick.Invoke(this.m_key);
        }
    }
}

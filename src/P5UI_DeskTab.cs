/*
 * Wallpaper picker laid out as a horizontal carousel. Each enable rebuilds the item list: the
 * default wallpaper first, then every wallpaper key whose server item entry exists with a positive
 * integer value. Centering an item, whether by arrow, click or drag, makes it the selection
 * through OnItemCenter, and Apply sets the selected wallpaper and saves. Init runs once, on the
 * first enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic ;

public class P5UI_DeskTab : MonoBehaviour {
	public GameObject m_RightButton ;
	public GameObject m_LeftButton ;
	public GameObject m_ApplyButton ;
	public UIScrollView m_ScrollView ;
	public UICenterOnChild m_ScrollCenter ;
	public DeskItem[] m_ItemList ;

	public int m_NowSelectIndex ;
	public int m_NowCenterIndex ;
	
	bool inited = false;

	void Init() {
		inited = true;
		m_ScrollCenter.onCenter = OnItemCenter ;
		UIEventListener.Get( m_LeftButton ).onClick = OnLeftArrowClick ;
		UIEventListener.Get( m_RightButton ).onClick = OnRightArrowClick ;
		UIEventListener.Get( m_ApplyButton ).onClick = OnApplyClick ;
	}
	
	void OnEnable(){
		if( !inited ) Init();
		DeskItem firstItem = m_ItemList[0] ;
		List<string> keys = new List<string>(){ "PICITD01" } ;
        for (int i = 0; i < P5UI_210_Mall.wallpaper.Count; i++)
        {
            if (ZallaDexLogin.GameServer.ItemList[P5UI_210_Mall.wallpaper[i]] != null &&
                ZallaDexLogin.GameServer.ItemList[P5UI_210_Mall.wallpaper[i]].AsInt > 0 )
                keys.Add(P5UI_210_Mall.wallpaper[i]);
        }
		int count = keys.Count ;
		DeskItem[] itemList = new DeskItem[ count ] ;
		itemList[0] = firstItem ;
		itemList[0].Setup( "PICITD01" , false ) ;
		
		for( int i = 1 ; i < count ; i++ ){
			// Existing item objects are reused by position, and extra ones are cloned from the
			// first. Items sit 270 units apart, to the right of the first.
			GameObject item = (m_ItemList.Length > i)? m_ItemList[i].gameObject : Instantiate( firstItem.gameObject ) ;
			item.transform.parent = m_ScrollView.transform ;
			item.transform.localScale = Vector3.one ;
			item.transform.localPosition = new Vector3( 270 * i , 0 , 0 ) + m_ItemList[0].transform.localPosition ;
			itemList[i] = item.GetComponent<DeskItem>() ;
			itemList[i].Setup( keys[i] , false ) ;
		}
		// From here on m_ItemList holds only the rebuilt entries.
		m_ItemList = itemList ;
		
		for( int i = 0 ; i < m_ItemList.Length ; i++ ){
			m_ItemList[i].Init() ;
			UIEventListener.Get( m_ItemList[i].gameObject ).onClick = OnItemClick ;
		}
		
		// m_NowSelectIndex carries over from the last visit, clamped to the rebuilt list. The
		// delay lets the layout settle before centering.
		m_NowSelectIndex = Mathf.Min( m_NowSelectIndex , m_ItemList.Length - 1 ) ;
		StartCoroutine( SetItemCenter(0.3f , m_ItemList[m_NowSelectIndex].transform ) ) ;
	}
	
	void OnItemCenter( GameObject i_Go ){
		// The centered item becomes the selection; the old one is cleared first so only one item
		// shows as selected.
		m_NowCenterIndex = System.Array.IndexOf( m_ItemList , i_Go.GetComponent<DeskItem>() ) ;
		m_ItemList[m_NowSelectIndex].SetSelect( false ) ;
		m_NowSelectIndex = m_NowCenterIndex ;
		m_ItemList[m_NowSelectIndex].SetSelect( true ) ;
	}
	
	/// <summary>
	/// The left arrow moves to the next higher index and the right arrow to the next lower; each
	/// stops at its end.
	/// </summary>
	void OnLeftArrowClick( GameObject i_Go ){
		if( m_NowCenterIndex < m_ItemList.Length - 1 ){
			m_ScrollCenter.CenterOn( m_ItemList[ m_NowCenterIndex + 1 ].transform ) ;
		}
	}
	
	void OnRightArrowClick( GameObject i_Go ){
		if( m_NowCenterIndex > 0 ){
			m_ScrollCenter.CenterOn( m_ItemList[ m_NowCenterIndex - 1 ].transform ) ;
		}
	}
	
	void OnItemClick( GameObject i_Go ){
		m_ScrollCenter.CenterOn( i_Go.transform ) ;
	}
	
	void OnApplyClick( GameObject i_Go ){
		MjTextureController.instance.SetWallpaper( m_ItemList[m_NowSelectIndex].GetKeyText() ) ;
        MjSave.save();
	}
	
	/// <summary>
	/// Waits i_Time seconds, then centers, which fires OnItemCenter and updates the selection.
	/// </summary>
	IEnumerator SetItemCenter( float i_Time , Transform i_Tran ){
		yield return new WaitForSeconds( i_Time ) ;
		m_ScrollCenter.CenterOn( i_Tran ) ;
	}
}

/*
 * Tile-back picker using the same carousel as the wallpaper tab. On each enable the list is
 * rebuilt from the default key and every tile-back key with a positive integer value in the server
 * item list. Existing item objects are reused, and the first is cloned when more are needed.
 * Centering an item makes it the selection, and Apply sets the selected tile back and saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic ;

public class P5UI_FlowerTab : MonoBehaviour {
	public GameObject m_RightButton ;
	public GameObject m_LeftButton ;
	public GameObject m_ApplyButton ;
	public UIScrollView m_ScrollView ;
	public UICenterOnChild m_ScrollCenter ;
	public FlowerItem[] m_ItemList ;

	public int m_NowSelectIndex ;
	public int m_NowCenterIndex ;
	
	bool inited = false;

	void OnEnable(){
		// Handlers are wired only on the first enable; later enables just rebuild the list.
		if( !inited ) Init();
		FlowerItem firstItem = m_ItemList[0] ;
		List<string> keys = new List<string>(){ "PICITP01" } ;
        for (int i = 0; i < P5UI_210_Mall.tileback.Count; i++)
        {
            if (ZallaDexLogin.GameServer.ItemList[P5UI_210_Mall.tileback[i]] != null &&
                ZallaDexLogin.GameServer.ItemList[P5UI_210_Mall.tileback[i]].AsInt > 0)
                keys.Add(P5UI_210_Mall.tileback[i]);
        }
		int count = keys.Count ;
		FlowerItem[] itemList = new FlowerItem[ count ] ;
		itemList[0] = firstItem ;
		// Every item gets "PICITP00" as its first argument and its own key as the second.
		itemList[0].Setup( "PICITP00" , "PICITP01" , false ) ;
		
		for( int i = 1 ; i < count ; i++ ){
		    GameObject item = (m_ItemList.Length > i)? m_ItemList[i].gameObject : Instantiate( firstItem.gameObject ) ;
			item.transform.parent = m_ScrollView.transform ;
			item.transform.localScale = Vector3.one ;
			// Spacing is 270 units per index, measured from the first item.
			item.transform.localPosition = new Vector3( 270 * i , 0 , 0 ) + m_ItemList[0].transform.localPosition ;
			itemList[i] = item.GetComponent<FlowerItem>() ;
			itemList[i].Setup( "PICITP00" , keys[i] , false ) ;
		}
		m_ItemList = itemList ;
		
		for( int i = 0 ; i < m_ItemList.Length ; i++ ){
			m_ItemList[i].Init() ;
			UIEventListener.Get( m_ItemList[i].gameObject ).onClick = OnItemClick ;
		}
		
		// m_NowSelectIndex is kept from the last visit, clamped to the new list length. The delay
		// lets the layout settle before centering.
		m_NowSelectIndex = Mathf.Min( m_NowSelectIndex , m_ItemList.Length - 1 ) ;
		StartCoroutine( SetItemCenter(0.3f , m_ItemList[m_NowSelectIndex].transform ) ) ;
	}

	public void Init(){
		inited = true;
		m_ScrollCenter.onCenter = OnItemCenter ;
		UIEventListener.Get( m_LeftButton ).onClick = OnLeftArrowClick ;
		UIEventListener.Get( m_RightButton ).onClick = OnRightArrowClick ;
		UIEventListener.Get( m_ApplyButton ).onClick = OnApplyClick ;
	}
	
	void OnItemCenter( GameObject i_Go ){
		// Clears the old selection before marking the newly centered item, so only one item is
		// selected.
		m_NowCenterIndex = System.Array.IndexOf( m_ItemList , i_Go.GetComponent<FlowerItem>() ) ;
		m_ItemList[m_NowSelectIndex].SetSelect( false ) ;
		m_NowSelectIndex = m_NowCenterIndex ;
		m_ItemList[m_NowSelectIndex].SetSelect( true ) ;
	}
	
	/// <summary>
	/// The left arrow steps to the higher index and the right arrow to the lower, stopping at the
	/// ends.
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
		MjTextureController.instance.SetTile( m_ItemList[m_NowSelectIndex].GetKeyText());
        MjSave.save();
	}
	
	/// <summary>
	/// Centering after the wait fires OnItemCenter, which sets the selection highlight.
	/// </summary>
	IEnumerator SetItemCenter( float i_Time , Transform i_Tran ){
		yield return new WaitForSeconds( i_Time ) ;
		m_ScrollCenter.CenterOn( i_Tran ) ;
	}
}

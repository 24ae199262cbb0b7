/*
 * Message window with a banner; Start wires the banner click and opens the window with a fixed
 * message and key.
 */
using UnityEngine;

public class P5UI_Act : MonoBehaviour {
	public UILabel m_TitleMessage ;
	public UITexture m_BannerButton ;

	string m_key ;	

	void Start(){
		Init() ;
        OpenWindow("Go To ZALLADEX", null, "http://www.studio.example/");
	}
	
	public void Init() {
		UIEventListener.Get( m_BannerButton.gameObject ).onClick = OnBannerClick ;
	}
	
	public void OpenWindow( string i_message , Texture i_Texture , string i_key ){
		gameObject.SetActive( true ) ;
		m_TitleMessage.text = i_message ;
		// A null texture leaves the current banner in place.
		if( i_Texture != null ){
			m_BannerButton.mainTexture = i_Texture ;
		}
		m_key = i_key ;
	}
	
	void OnBannerClick( GameObject i_Go ){
		Debug.Log( "P5UI_Act OnBannerClick , key = "+m_key ) ;
	}
}

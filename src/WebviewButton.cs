/*
 * A button that opens its url in the shared web view on release and greys the sprite while held;
 * releasing after a drag opens nothing.
 */
using UnityEngine;

public class WebviewButton : MonoBehaviour {
	
	public string url;

	public string sound;

	private UISprite _mySprite;

	private bool isDragged = false;
	private bool toGetSprite = true;
	private float origSize;
	private Color origColor;
	private Color greyColor;
	private bool hasSound;


	//Access
	private UISprite mySprite{
		get{
			if( toGetSprite ){ GetSprite(); }
			return _mySprite;
		}
	}

	private void GetSprite(){
		toGetSprite = false;
		_mySprite = GetComponent<UISprite>();
		origSize = transform.localScale.x;
		origColor = mySprite.color;
		// Half brightness on each colour channel with full alpha; the originals are cached once,
		// on Awake or on first access.
		greyColor = new Color( origColor.r*0.5f, origColor.g*0.5f, origColor.b*0.5f, 1f );
		hasSound = sound.Length>0; 
	}

	void OnDrag( Vector2 delta ){
		if(!isDragged){
			// The first drag event restores the original colour.
			mySprite.color = origColor;
		}
		
		isDragged = true;
	}

	public void OnPress( bool pressed ){
				if( pressed ){
						mySprite.color = greyColor;
			isDragged = false;
				} else {
			if(isDragged){
				return;
			}
				mySprite.color = origColor;
				SharedWebView.instance.Load( url );
					}
	}
		
	void Awake(){
		if( toGetSprite ){ GetSprite(); }
	}
}

using UnityEngine;
[RequireComponent(typeof(SpriteRenderer))]
public class RepeatSpriteBoundary : MonoBehaviour {
	SpriteRenderer sprite;
	public int x , y;
	void Awake() {
		MjTextureController wallCtrl = GetComponent<MjTextureController>();
		// With both counts zero nothing is tiled and the original sprite stays visible.
		if(x==0 && y==0){
			return;
		}
		sprite = GetComponent<SpriteRenderer>();
		// Size in unscaled units; copies are placed at these multiples from the centre, e.g. 2x1
		// bounds at scale 2 gives a 1x0.5 step.
		Vector2 size = new Vector2( ( sprite.bounds.size.x/transform.localScale.x ) , ( sprite.bounds.size.y/transform.localScale.y ));
		// Template copy; it is kept as a child and registered too, so it overlaps the centre tile.
		GameObject tmp = new GameObject();
		SpriteRenderer tmpSpriteRender = tmp.AddComponent<SpriteRenderer>();
		tmp.transform.position = transform.position;
		tmpSpriteRender.sprite = sprite.sprite;
		wallCtrl.wallrenderers.Add( tmpSpriteRender );
		tmpSpriteRender.sortingOrder = sprite.sortingOrder;

		for(int i = 0 ; i <= x ; i++){
			for(int j = 0 ; j <= y ; j ++ ){
				GameObject objTmp = GameObject.Instantiate( tmp ) as GameObject;
				objTmp.transform.position = transform.position + new Vector3(size.x*i, size.y*j, 0);
				objTmp.transform.parent = transform;

				SpriteRenderer tmpR = objTmp.GetComponent<SpriteRenderer>();
				wallCtrl.wallrenderers.Add( tmpR );
				tmpR.sortingOrder = sprite.sortingOrder;

				// The positive quadrant is always placed; these branches mirror it into the other
				// three quadrants while skipping the axes for zero offsets so no tile doubles up.
				if(i>0&&j>0){
					objTmp = GameObject.Instantiate( tmp ) as GameObject;
					objTmp.transform.position = transform.position + new Vector3(-1*size.x*i, -1*size.y*j, 0);
					objTmp.transform.parent = transform;

					tmpR = objTmp.GetComponent<SpriteRenderer>();
					wallCtrl.wallrenderers.Add( tmpR );
					tmpR.sortingOrder = sprite.sortingOrder;
				}

				if(i>0){
					objTmp = GameObject.Instantiate( tmp ) as GameObject;
					objTmp.transform.position = transform.position + new Vector3(-1*size.x*i, size.y*j, 0);
					objTmp.transform.parent = transform;

					tmpR = objTmp.GetComponent<SpriteRenderer>();
					wallCtrl.wallrenderers.Add( tmpR );
					tmpR.sortingOrder = sprite.sortingOrder;
				}

				if(j>0){
					objTmp = GameObject.Instantiate( tmp ) as GameObject;
					objTmp.transform.position = transform.position + new Vector3(size.x*i, -1*size.y*j, 0);
					objTmp.transform.parent = transform;

					tmpR = objTmp.GetComponent<SpriteRenderer>();
					wallCtrl.wallrenderers.Add( tmpR );
					tmpR.sortingOrder = sprite.sortingOrder;
				}
			}
		}
		tmp.transform.parent = transform;
		sprite.enabled = false;
	}
}

/*
 * Tiles the attached sprite around this object at Awake. Copies go on a grid running from -x to x
 * columns and -y to y rows, one sprite size apart; each copy is parented here and registered with
 * the object's MjTextureController, and then the original renderer is hidden. With x and y both
 * zero nothing is built and the original stays visible.
 */
using UnityEngine;
[RequireComponent(typeof(SpriteRenderer))]
public class RepeatSpriteBoundary : MonoBehaviour {
	SpriteRenderer sprite;
	public int x , y;
	void Awake() {
		MjTextureController wallCtrl = GetComponent<MjTextureController>();
		if(x==0 && y==0){
			return;
		}
		sprite = GetComponent<SpriteRenderer>();
		// Dividing the world bounds by the local scale gives the sprite's size at scale 1, which
		// is the size the unscaled copies keep, so neighbouring tiles meet edge to edge.
		Vector2 size = new Vector2( ( sprite.bounds.size.x/transform.localScale.x ) , ( sprite.bounds.size.y/transform.localScale.y ));
		GameObject template = new GameObject();
		SpriteRenderer templateRenderer = template.AddComponent<SpriteRenderer>();
		template.transform.position = transform.position;
		templateRenderer.sprite = sprite.sprite;
		wallCtrl.wallrenderers.Add( templateRenderer );
		templateRenderer.sortingOrder = sprite.sortingOrder;

		// Each (i, j) places a tile at (+i, +j) and mirrors it into the other quadrants only where
		// the mirrored offset differs, so each cell gets one copy; x = 1, y = 1 gives 9 copies.
		for(int i = 0 ; i <= x ; i++){
			for(int j = 0 ; j <= y ; j ++ ){
				GameObject copy = GameObject.Instantiate( template );
				copy.transform.position = transform.position + new Vector3(size.x*i, size.y*j, 0);
				copy.transform.parent = transform;

				SpriteRenderer copyRenderer = copy.GetComponent<SpriteRenderer>();
				wallCtrl.wallrenderers.Add( copyRenderer );
				copyRenderer.sortingOrder = sprite.sortingOrder;

				if(i>0&&j>0){
					copy = GameObject.Instantiate( template );
					copy.transform.position = transform.position + new Vector3(-1*size.x*i, -1*size.y*j, 0);
					copy.transform.parent = transform;

					copyRenderer = copy.GetComponent<SpriteRenderer>();
					wallCtrl.wallrenderers.Add( copyRenderer );
					copyRenderer.sortingOrder = sprite.sortingOrder;
				}

				if(i>0){
					copy = GameObject.Instantiate( template );
					copy.transform.position = transform.position + new Vector3(-1*size.x*i, size.y*j, 0);
					copy.transform.parent = transform;

					copyRenderer = copy.GetComponent<SpriteRenderer>();
					wallCtrl.wallrenderers.Add( copyRenderer );
					copyRenderer.sortingOrder = sprite.sortingOrder;
				}

				if(j>0){
					copy = GameObject.Instantiate( template );
					copy.transform.position = transform.position + new Vector3(size.x*i, -1*size.y*j, 0);
					copy.transform.parent = transform;

					copyRenderer = copy.GetComponent<SpriteRenderer>();
					wallCtrl.wallrenderers.Add( copyRenderer );
					copyRenderer.sortingOrder = sprite.sortingOrder;
				}
			}
		}
		template.transform.parent = transform;
		sprite.enabled = false;
	}
}

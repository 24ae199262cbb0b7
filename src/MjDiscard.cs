/*
 * Keeps the shared discard pile, storing each discarded tile together with a pooled face-up sprite
 * in two parallel lists that must stay the same length. Discard also lowers the remaining count
 * for the tile's face and plays a sound, while DiscardInvis adds a hidden entry without doing
 * either.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MjDiscard : MBehaviour
{
	public static MjDiscard instance;

	public UnityEngine.SpriteRenderer border;

	System.Collections.Generic.List<MjTile> discardPile = new System.Collections.Generic.List<MjTile>();
	System.Collections.Generic.List<SpriteSet> pileSprites = new System.Collections.Generic.List<SpriteSet>();

	public static MjTile LastTile {
		get{
			if(instance.discardPile.Count == 0){
				// An empty pile yields the value cast from 0.
				return (MjTile)0;
			}
			return instance.discardPile[instance.discardPile.Count-1];
		}
	}

	void Awake ()
	{
		instance = this;
	}

	public void Discard(MjTile tile)
	{
		discardPile.Add (tile);
		
		// The tile is added first so the new index, Count - 1, drives both the position and the
		// sorting order.
		pileSprites.Add (DiscardTile.SetFace (tile.sprite, transform, pilePosition (discardPile.Count - 1)));
		MjGameControl.TileLeft[tile.face] --;
	
		MasterAudio.PlaySoundAndForget ("tile");
		
	}

	public void DiscardInvis(MjTile tile)
	{
		discardPile.Add (tile);
		
		pileSprites.Add (DiscardTile.SetFace (tile.sprite, transform, pilePosition (discardPile.Count - 1)));
		pileSprites [pileSprites.Count-1].gameObject.SetActive (false);
	}

	public void RemoveLast ()
	{
		// Needs a non-empty pile; the sprite goes back to the pool.
		pileSprites [pileSprites.Count - 1].Release ();
		pileSprites.RemoveAt (pileSprites.Count - 1);
		discardPile.RemoveAt (discardPile.Count - 1);
	}

	Vector3 pilePosition (int idx)
	{
		// Fifteen tiles per row, centred on column 7; e.g. index 16 gives row 1, column 1, so x =
		// -5.796 and y = 0.938.
		int row = idx / 15;
		int col = idx % 15;
		return new Vector3 ((col - 7) * 0.966f, 1.98f - row * 1.042f, 0);
	}
	
	SpriteSet DiscardTile {
		get {
			SpriteSet obj = ObjectPool.instance.GetObj<SpriteSet> ("faceup");
			obj.transform.localScale = Vector3.one * 0.65f;
			// Each later row draws above the earlier one, and the second sprite sits just beneath
			// the first.
			obj.sprite[0].sortingOrder = (discardPile.Count - 1) / 15 + 3;
			obj.sprite[1].sortingOrder = obj.sprite[0].sortingOrder - 1;
			return obj;
		}
	}

	public void Restart()
	{
		for(int i = 0;i<pileSprites.Count;i++)
		{
			pileSprites[i].Release();
		}
		discardPile.Clear();
		pileSprites.Clear();
		
	}
}

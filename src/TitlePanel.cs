/*
 * Builds a grid of title sprites once, on the first enable, from the titleBack keys minus one.
 * Every enable then reruns Setup on each sprite so its ownership colours stay current.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitlePanel : MBehaviour {
	public TitleSprite template;
	TitleSprite[] spriteList;
	List<string> titles;

	bool toInit = true;

	void OnEnable() {
		if (toInit) {
			Init();
			toInit = false;
		}
		
		int idx = 0;
		foreach (var title in titles) {
			spriteList[idx].Setup(title);
			idx++;
		}
	}

	void Init() {
		titles = new List<string>(MjConfig.Instance.titleBack.Keys);
		titles.Remove("TLE00000");
		
		int count = titles.Count;
		
		spriteList = new TitleSprite[count];
		// The template itself is the first cell and keeps its own position.
		spriteList[0] = template;
		for (int idx = 1; idx < count; idx++) {
			spriteList[idx] = Instantiate(template);
			spriteList[idx].transform.parent = template.transform.parent;
			spriteList[idx].transform.localScale = template.transform.localScale;
			// Four columns 192 apart and rows 70 apart: idx 5 goes to (-96, 130).
			spriteList[idx].transform.localPosition = new Vector3(-288+192*(idx%4), 200-70*(idx/4), 0);
		}
	}

	void OnDisable() {
		UITooltip.Hide();
	}
}

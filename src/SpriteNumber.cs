/*
 * Draws a number as a row of sprites, one per digit, plus separator dots.
 */
using UnityEngine;

public class SpriteNumber : MonoBehaviour {
	
	public string m_HeadText;
	public UISprite[] m_Number;
	public GameObject[] m_Dot;
	public UITable m_Table;
	public UIGrid m_Grid;
	
	public void SetNumber(long i_num)
	{
		string numText = i_num.ToString();
		SetNumber(numText);
	}
	
	public void SetNumber(int i_num)
	{
		string numText = i_num.ToString();
		SetNumber(numText);
	}
	
	public void SetNumber(ulong i_num)
	{
		string numText = i_num.ToString();
		SetNumber(numText);
	}
	
	public void SetNumber(string i_numText)
	{
		for(int i=0; i < m_Number.Length; i++)
		{
			if(i_numText.Length > i)
			{
				m_Number[i].gameObject.SetActive(true);
				// Digits are filled right to left: for "1234", slot 0 gets '4'. Digits beyond the
				// slot count are not drawn.
				m_Number[i].spriteName = m_HeadText + i_numText[i_numText.Length-1 - i];
			}else{
				m_Number[i].gameObject.SetActive(false);
			}
		}
		
		// One dot per full group of three after the first digit: seven digits give 2 dots, three
		// digits give 0.
		long maxDot = (i_numText.Length-1) / 3;
		
		for(int i=0; i< m_Dot.Length; i++)
		{
			m_Dot[i].SetActive( i < maxDot);
		}

		if(m_Table != null)
			m_Table.repositionNow = true;
		
		if(m_Grid != null)
			m_Grid.repositionNow = true;
	}
}

/*
 * Animates a win payout counting up from zero on a sprite number, then hides itself. Init
 * registers the singleton. Open resets the count, plays the move animation, stores the target and
 * shows the object. Update then grows the count each frame until it passes the target, clamps it
 * there and starts a 1.5-second delayed hide.
 */
using UnityEngine;
using System.Collections;


public class GetMoney : MonoBehaviour
{
	public static GetMoney instance;

	public Animator m_MoveMoney;
	public SpriteNumber m_MoneyText;


	private int m_winPoint;
	private float m_Elapsed;
	private int m_count;

	public void Init()
	{
		instance = this;
	}
	void Update()
	{
		m_Elapsed += Time.deltaTime * 10f;
		// The step grows with elapsed time; it is at least 1 a tick, so a win below 2 still ends.
		m_count += (int)m_Elapsed * Mathf.Max(1, m_winPoint/2);

		if (m_count > m_winPoint)
		{
			m_count = m_winPoint;
			m_MoneyText.SetNumber(m_count);
					
			StartCoroutine (Delay ());
		}

		m_MoneyText.SetNumber(m_count);

	}

	public void Open(long i_point)
	{
		instance.m_count = 0;
		instance.m_Elapsed = 0;
		instance.m_MoneyText.SetNumber(m_count);
		instance.m_MoveMoney.PlayInFixedTime("MoveMoney");

		instance.m_winPoint = (int)i_point;

		this.gameObject.SetActive (true);
	}
	IEnumerator Delay()
	{
		yield return new WaitForSeconds (1.5f);
		this.gameObject.SetActive (false);
	}
}

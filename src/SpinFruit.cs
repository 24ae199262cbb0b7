/*
 * Runs one slot reel: a column of items spaced m_Size apart scrolls down in FixedUpdate, and each
 * time it moves a full item the bottom one wraps to the top. Init must run first to lay out the
 * column. StartSpin starts scrolling, and StopSpin stores three result sprites and enters
 * Regulate. At the next wrap the reel slows down, then snaps back to its grid, disables itself and
 * calls d_OnStop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Spin fruit. 게임 릴 스핀 담당
/// </summary>
public enum SpinFruitState 
{
	Stop,	//멈춰있는 상태
	Spin,	//돌고있는 상태
	Regulate,	//정지 상태 조정중(스핀 정지를 누르고 아직 멈추기 전의 조정 상태)
	SlowDown,	//속도를 줄이면서 멈추는 상태
}

public class SpinFruit : MonoBehaviour 
{
	public Transform[] m_FruitItem;
	public float m_Speed;
	public float m_Size;
	public AnimationCurve m_SlowCurve;
	public float m_Turntable;
	
	string[] m_RealKey;
	SpinFruitState m_State;
	Vector3 m_StartPos;
	float m_StepOffset = 0;
	int m_NowLastIndex;
	int m_Count = 0;
	float m_DelayTime = 0;
	
	public AudioContorl m_AudioContor;
	
	public System.Action<GameObject> d_OnNewFruitShow;
	public System.Action d_OnStop;

	public void Init()
	{
		m_State = SpinFruitState.Stop;
		enabled = false;
		
		m_StepOffset = 0;		
		// Centres the column on zero: five items with m_Size 100 sit at y 200, 100, 0, -100 and
		// -200.
		m_StartPos = new Vector3(0, (m_FruitItem.Length-1)*0.5f*m_Size, 0);
				
		for(int i=0; i<m_FruitItem.Length; ++i)
		{
			m_FruitItem[i].localPosition = m_StartPos + (new Vector3(0, -m_Size*i, 0));
		}
		m_NowLastIndex = m_FruitItem.Length-1;			
	}
	
	void FixedUpdate()
	{
		if(m_State == SpinFruitState.Spin)//회전중
		{
			// Only the first 51 ticks of Spin move the reel; m_Count is reset only on entering
			// SlowDown.
			if(m_Count <= 50)
			{
				m_Count++;
				float deltaMove = 0.00021f*m_Size*m_Speed;
				ScrollItem(deltaMove);
			}
		}
			
		
		// Each Regulate tick writes the three stored keys onto items 2, 3 and 4, so the reel needs
		// at least five items.
		if(m_State == SpinFruitState.Regulate)//releaseString : 최종 타겟의 위치(코드상 멈추는 그림)
		{
			//3릴에 한개씩 뿌림
			m_FruitItem[2].GetComponent<UISprite>().spriteName = m_RealKey[0];
			m_FruitItem[3].GetComponent<UISprite>().spriteName = m_RealKey[1];
			m_FruitItem[4].GetComponent<UISprite>().spriteName = m_RealKey[2];
			
			float deltaMove = 0.00021f*m_Size*m_Speed;
			ScrollItem(deltaMove);
		}
		else if(m_State == SpinFruitState.SlowDown)
		{
			float deltaMove = m_Size/5;
			ScrollItem(deltaMove);
						
			// The stop check waits until m_DelayTime, set from m_Turntable and cut by 0.1 each
			// tick, reaches zero. The reel then stops once item 2 lies between m_Size-25 and
			// m_Size+5, which for m_Size 100 is 75 to 105.
			if(m_DelayTime <= 0)
			{
				float pos = m_FruitItem[2].localPosition.y;
				
				if(pos > m_Size-25 && pos < m_Size+5)//3릴의 98 타겟의 위치, 멈출 때 98에서 멈추는 효과
				{
					m_State = SpinFruitState.Stop;
					
					m_StartPos = new Vector3(0, (m_FruitItem.Length-1)*0.5f*m_Size, 0);
				
					for(int i=0; i<m_FruitItem.Length; ++i)
					{
						m_FruitItem[i].localPosition = m_StartPos + (new Vector3(0, -m_Size*i, 0));
						
						m_AudioContor.instance.PlaySound(ReelnEffect.ReelStop);
					}
					
					
					StartCoroutine(Wait(1));
					enabled = false;
					
					if(d_OnStop != null){
						d_OnStop();
					}
				}
			}
			m_DelayTime -= 0.1f;
		}
	}
	
	void ScrollItem(float i_deltaMove)
	{
		for(int i=0; i<m_FruitItem.Length; ++i)
		{
			m_FruitItem[i].localPosition += new Vector3(0, -i_deltaMove, 0);
		}
		m_StepOffset += i_deltaMove;
			
		if(m_StepOffset > m_Size)
		{
			m_StepOffset -= m_Size;
			// The wrapped item goes to the top, shifted down by the leftover offset so the spacing
			// stays even.
			m_FruitItem[m_NowLastIndex].localPosition = m_StartPos + (new Vector3(0, -m_StepOffset, 0));
			
			// In Regulate the first wrap only starts SlowDown and skips the new-item callback.
			if(m_State == SpinFruitState.Regulate)
			{
				m_State = SpinFruitState.SlowDown;
				m_Count = 0;
				m_DelayTime = m_Turntable;
			}
			else if(d_OnNewFruitShow != null){
				d_OnNewFruitShow(m_FruitItem[m_NowLastIndex].gameObject);
			}
			
			// The bottom index steps down cyclically, 4, 3, 2, 1, 0, 4 for five items.
			if(m_NowLastIndex <= 0)
				m_NowLastIndex = m_FruitItem.Length-1;
			else
				m_NowLastIndex--;
			
		}
	}
	
	public void StartSpin()
	{
		enabled = true;
		m_State = SpinFruitState.Spin;
		m_AudioContor.instance.PlaySound(ReelnEffect.ReelSpin);
	}
	
	public void StopSpin(string i_fruit1, string i_fruit2, string i_fruit3)
	{
		m_RealKey = new string[3];
		m_RealKey[0] = i_fruit1;
		m_RealKey[1] = i_fruit2;
		m_RealKey[2] = i_fruit3;
		
		m_State = SpinFruitState.Regulate;
	}
	
	public bool IsStop()
	{
		return (m_State == SpinFruitState.Stop);
	}
	
	IEnumerator Wait(int i_sec)
	{
		yield return new WaitForSeconds(i_sec);
	}
}

using UnityEngine;

public class SpeciaRot : MonoBehaviour 
{
	float m_scale;
	bool m_Growing = true;
	// Use this for initialization
	void Start () 	{		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Pulses between scale 1 and about 1.15 in steps of 0.005 per frame, roughly 30 frames
		// each way.
		gameObject.transform.localScale = new Vector3(1+m_scale,1+m_scale,1);
		
		if(m_Growing == true)
		{
			if(m_scale < 0.15f)
				m_scale += 0.005f;
			else if(m_scale >= 0.15f)
				m_Growing = false;
		}
		
		if(m_Growing == false)
		{
			if(m_scale > 0f)
				m_scale -= 0.005f;
			else if(m_scale <= 0f)
				m_Growing = true;
		}
	}
}

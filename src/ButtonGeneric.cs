using UnityEngine;
using DarkTonic.MasterAudio;

public delegate void GenericTrigger();

/// <summary>A button made in code: a tap plays its sound and runs its action and trigger.</summary>
[RequireComponent(typeof(UISprite))]
public class ButtonGeneric : MonoBehaviour
{
	EventDelegate m_OnClick;
	GenericTrigger m_Trigger;
	string m_Sound;

	public void Setup(EventDelegate onClick, string sound)
	{
		m_OnClick = onClick;
		m_Sound = sound;
	}

	public void SetTrigger(GenericTrigger trigger)
	{
		m_Trigger = trigger;
	}

	public void SetSprite(string spriteName)
	{
		GetComponent<UISprite>().spriteName = spriteName;
	}

	void OnClick()
	{
		if (!string.IsNullOrEmpty(m_Sound))
			MasterAudio.PlaySoundAndForget(m_Sound);
		if (m_OnClick != null)
			m_OnClick.Execute();
		if (m_Trigger != null)
			m_Trigger();
	}
}

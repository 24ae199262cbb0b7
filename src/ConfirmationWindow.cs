using UnityEngine;

public delegate void GenericCallback<T>(T value);

/// <summary>
/// A modal question: the message (and a price when one is given) with yes and no buttons; a tap
/// on either closes the window and answers true or false.
/// </summary>
public class ConfirmationWindow : MonoBehaviour
{
	public UILabel message;
	public UILabel cost;
	GenericCallback<bool> m_OnAnswer;

	public static void Create(string message, GenericCallback<bool> onAnswer)
	{
		Create(message, null, onAnswer);
	}

	public static void Create(string message, ItemCost cost, GenericCallback<bool> onAnswer)
	{
		GameObject go = new GameObject("ConfirmationWindow");
		ConfirmationWindow window = go.AddComponent<ConfirmationWindow>();
		window.m_OnAnswer = onAnswer;
		window.message = window.Child("Message").AddComponent<UILabel>();
		window.message.text = message;
		if (cost != null)
		{
			window.cost = window.Child("Cost").AddComponent<UILabel>();
			window.cost.text = cost.amount.ToString("N0") + " " + TextLocalization.Language.text(cost.currency.ToString());
		}
		UIEventListener.Get(window.Child("YesButton")).onClick = window.OnYes;
		UIEventListener.Get(window.Child("NoButton")).onClick = window.OnNo;
	}

	GameObject Child(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		return go;
	}

	void OnYes(GameObject i_go)
	{
		Answer(true);
	}

	void OnNo(GameObject i_go)
	{
		Answer(false);
	}

	void Answer(bool yes)
	{
		Destroy(gameObject);
		if (m_OnAnswer != null)
			m_OnAnswer(yes);
	}
}

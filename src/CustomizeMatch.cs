/*
 * Runs a custom-match setup panel with three radio-style button groups: match type, number of
 * games and time limit. Each enable resets the choices to 0, 1 and 1, and Start wires every button
 * to its group's setter. Confirm hides the panel, prepares multiplayer in custom-match mode and
 * passes the three stored indices to game creation.
 */
using UnityEngine;

public class CustomizeMatch : MBehaviour {
	public ButtonGeneric[] typeButtons=new ButtonGeneric[2];
	public ButtonGeneric[] numGameButtons=new ButtonGeneric[3];
	public ButtonGeneric[] timeLimitButtons=new ButtonGeneric[3];

	static string ON= "SetBtn_On";
	static string OFF= "SetBtn_Off";
	int type=0;
	int numGame=1;
	int timeLimit=1;

	void OnEnable()
	{
		SetType (0);
		SetNumGame (1);
		SetTimeLimit (1);
	}

	void Start()
	{
		typeButtons[0].SetTrigger(new GenericTrigger( delegate{SetType(0);}));
		typeButtons[1].SetTrigger(new GenericTrigger( delegate{SetType(1);}));
		numGameButtons[0].SetTrigger(new GenericTrigger( delegate{SetNumGame(0);}));
		numGameButtons[1].SetTrigger(new GenericTrigger( delegate{SetNumGame(1);}));
		numGameButtons[2].SetTrigger(new GenericTrigger( delegate{SetNumGame(2);}));
		timeLimitButtons[0].SetTrigger(new GenericTrigger( delegate{SetTimeLimit(0);}));
		timeLimitButtons[1].SetTrigger(new GenericTrigger( delegate{SetTimeLimit(1);}));
		timeLimitButtons[2].SetTrigger(new GenericTrigger( delegate{SetTimeLimit(2);}));
	}

	void SetType(int _type)
	{
		type = _type;
		// The loop index is the option index, so button i shows the on sprite only when i equals
		// the stored choice, and an index outside the array lights none.
		for (int i=0; i<typeButtons.Length; i++)
			typeButtons [i].SetSprite (i == type ? ON : OFF);
	}

	void SetNumGame(int _type)
	{
		numGame = _type;
		for (int i=0; i<numGameButtons.Length; i++)
			numGameButtons [i].SetSprite (i == numGame ? ON : OFF);
	}

	void SetTimeLimit(int _type)
	{
		timeLimit = _type;
		for (int i=0; i<timeLimitButtons.Length; i++)
			timeLimitButtons [i].SetSprite (i == timeLimit ? ON : OFF);
	}

	public void Confirm()
	{
		SetActive (false);
		MjGameControl.PrepareMultiplayer (GameMode.CustomMatch);
		MjGameControl.instance.CreateGame (type,numGame,timeLimit);
	}
}

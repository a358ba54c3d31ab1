/*
 * On enable, a positive GameController.restartStatus opens startGame and resets the flag to 0.
 * Otherwise the main menu opens and the time scale returns to normal.
 */
using UnityEngine;

public class CheckIfRestart : MonoBehaviour 
{
	public GameObject startGame;
	public GameObject mainMenu;

	void OnEnable()
	{
		if(GameController.restartStatus>0)
		{
			startGame.SetActive(true);
			GameController.restartStatus = 0;
		}
		else
		{
			mainMenu.SetActive(true);
            Time.timeScale = 1;
		}
	}
}

/*
 * Handles main-menu input. Escape or the exit button quits, and the start button loads scene index
 * 1. The about buttons open or close the about panel of the MainMenu created in Start.
 */
using UnityEngine;

public class Main_Menu_Handler : MonoBehaviour
{
	private MainMenu mainMenu;
	
	public void Start()
	{
		mainMenu = new MainMenu();
		mainMenu.Start();
	}
	
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ExitGame();
		}
	}
	
	public void Click( string buttonName)
	{
		if (buttonName == "Start_Button"){
			StartGame();
		}
		else if (buttonName == "Exit_Button"){
			ExitGame();
		}
		else if (buttonName == "About_Button"){
			mainMenu.OpenAboutMenu(true);
		}
		else if (buttonName == "About_No"){
			mainMenu.OpenAboutMenu(false);
		}
	}
	
	public void StartGame()
	{
		Application.LoadLevel(1);
	}

	public void ExitGame()
	{
		Application.Quit();
		Debug.Log("Quit");
	}
}

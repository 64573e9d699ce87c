/*
 * Routes in-race GUI clicks by button name to the Main component on /_Manager. Pausing sets the
 * phase to PauseMenu and Time.timeScale to 0, and resuming reverses both. The restart and
 * main-menu buttons swap the pause panel for a yes/no panel, and the no answers swap it back.
 */
using UnityEngine;

public class NGUI_Handler : MonoBehaviour
{
	private Main main;
	
	public void Start()
	{
		// Every handler goes through main, so this lookup must run before any Update or click.
		main = (Main) GameObject.Find("/_Manager").GetComponent("Main");
	}
	
	public void Update()
	{
		// Escape closes both confirmation panels and resumes, but only changes the phase when it
		// is PauseMenu.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			main.GetPauseMenu().OpenRestartMenu(false);
			main.GetPauseMenu().OpenMainMenuMenu(false);
			Resume();
		}
	}
	
	public void Click( string buttonName)
	{
		if (buttonName == "Pause_Button"){
			Pause();
		}
		else if (buttonName == "Item_Button"){
			Item();
		}
		else if (buttonName == "Restart_Button"){
			Restart();
		}
		else if (buttonName == "Restart_Yes"){
			RestartYes();
		}
		else if (buttonName == "Restart_No"){
			RestartNo();
		}
		else if (buttonName == "Start_Button"){
			StartGame();
		}
		else if (buttonName == "Exit_Button"){
			ExitGame();
		}
		else if (buttonName == "MainMenu_Button"){
			MainMenuMenu();
		}
		else if (buttonName == "MainMenu_No"){
			MainMenuNo();
		}
		else if (buttonName == "MainMenu_Yes"){
			MainMenuYes();
		}
	}
	
	public void Pause()
	{
		// Pause is a toggle: Race pauses and PauseMenu resumes. In any other phase, such as Intro
		// or Outro, it does nothing.
		if (main.GetGamePhase() == GamePhase.Race){
			main.SetGamePhase(GamePhase.PauseMenu);
			Time.timeScale = 0.0f;
			main.GetPauseMenu().Pause(true);
		}
		else if (main.GetGamePhase() == GamePhase.PauseMenu){
			main.SetGamePhase(GamePhase.Race);
			Time.timeScale = 1.0f;
			main.GetPauseMenu().Pause(false);
		}
	}
	
	public void Resume()
	{
		if (main.GetGamePhase() == GamePhase.PauseMenu){
			main.SetGamePhase(GamePhase.Race);
			Time.timeScale = 1.0f;
			main.GetPauseMenu().Pause(false);
		}
	}
	
	public void Restart()
	{
		main.GetPauseMenu().OpenPauseMenu(false);
		main.GetPauseMenu().OpenRestartMenu(true);
	}
	
	public void MainMenuMenu()
	{
		main.GetPauseMenu().OpenPauseMenu(false);
		main.GetPauseMenu().OpenMainMenuMenu(true);
	}
	
	public void MainMenuNo()
	{
		main.GetPauseMenu().OpenPauseMenu(true);
		main.GetPauseMenu().OpenMainMenuMenu(false);
	}
	
	public void MainMenuYes()
	{
		// Time.timeScale is global and survives scene loads, so it is reset to 1 first to keep the
		// loaded scene from starting frozen.
		Time.timeScale = 1.0f;
		Application.LoadLevel(0);
	}
	
	public void RestartYes()
	{
		Time.timeScale = 1.0f;
		Application.LoadLevel(1);
	}
	
	public void RestartNo()
	{
		main.GetPauseMenu().OpenPauseMenu(true);
		main.GetPauseMenu().OpenRestartMenu(false);
	}
	
	public void Item()
	{
		// Item presses always go to the player at index 0.
		main.GetPlayer(0).PressButton();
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

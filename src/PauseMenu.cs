/*
 * Shows and hides the pause screen panels. Start looks up five panels by scene path and hides them
 * all. Pause toggles the fade plane, pause menu and wood box together, while the restart and
 * main-menu confirmation panels are toggled only by their own Open methods. Callers must therefore
 * hide one panel and show another themselves when switching.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseMenu
{
	int 			menuChoice;
	int 			animationLoop;
	
	float			pausedDeltaTime;
	
	int 			menuNumber;
	int 			choiceOffset;
	
	GameObject		pauseMenu;
	GameObject		restartGameMenu;
	GameObject		mainMenuMenu;
	
	GameObject		fadePlane;
	GameObject		woodBox;
	
	bool			pausePressed;

	public virtual void Start ()
	{
		pauseMenu = GameObject.Find("/NGUI/Camera/Anchor/Panel/PauseMenu/Pause_Menu");
		pauseMenu.SetActiveRecursively(false);
		
		restartGameMenu = GameObject.Find("/NGUI/Camera/Anchor/Panel/PauseMenu/Restart_Menu");
		restartGameMenu.SetActiveRecursively(false);
		
		mainMenuMenu = GameObject.Find("/NGUI/Camera/Anchor/Panel/PauseMenu/MainMenu_Menu");
		mainMenuMenu.SetActiveRecursively(false);
		
		fadePlane = GameObject.Find("/NGUI/Camera/Anchor/Panel/PauseMenu/FadePlane");
		fadePlane.SetActiveRecursively(false);
			
		woodBox = GameObject.Find("/NGUI/Camera/Anchor/Panel/PauseMenu/WoodBox");
		woodBox.SetActiveRecursively(false);
	}
	
	public virtual void Pause (bool isPaused)
	{
		// The restart and main-menu panels are not touched here, so unpausing leaves them as they
		// were.
		fadePlane.SetActiveRecursively(isPaused);
		pauseMenu.SetActiveRecursively(isPaused);
		woodBox.SetActiveRecursively(isPaused);
	}
	
	public virtual void OpenPauseMenu (bool isOpen)
	{
		pauseMenu.SetActiveRecursively(isOpen);
	}
	
	public virtual void OpenRestartMenu (bool isOpen)
	{
		restartGameMenu.SetActiveRecursively(isOpen);	
	}
	
	public virtual void OpenMainMenuMenu (bool isOpen)
	{
		mainMenuMenu.SetActiveRecursively(isOpen);	
	}
	
}

/*
 * Switches the UI between the main menu panel and the about panel, which Start hides.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu
{
	GameObject aboutMenu;
	GameObject defaultMenu;
	
	public virtual void Start ()
	{
		aboutMenu = GameObject.Find("/NGUI/Camera/Anchor/Panel/About");
		aboutMenu.SetActiveRecursively(false);
		
		defaultMenu = GameObject.Find("/NGUI/Camera/Anchor/Panel/Main_Menu");
	}
	
	/// <summary>
	/// Each Open method shows one panel and hides the other according to its flag.
	/// </summary>
	public virtual void OpenAboutMenu (bool isOpen)
	{
		aboutMenu.SetActiveRecursively(isOpen);
		defaultMenu.SetActiveRecursively(!isOpen);
	}
	
	public virtual void OpenDefaultMenu (bool isOpen)
	{
		aboutMenu.SetActiveRecursively(!isOpen);
		defaultMenu.SetActiveRecursively(isOpen);
	}
}

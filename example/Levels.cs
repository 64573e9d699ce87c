// The levels, built in code as the scene files would hold them: the objects, names, tags, layers
// and inspector values that the scripts look up. Missing art is a blank placeholder.
using System;
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Engine.levels[0] = MainMenu;
	}

	// Level 0: the main menu.
	static void MainMenu()
	{
		Make("_Manager", typeof(Main_Menu_Handler));
		foreach (string button in new[] { "Main_Menu/Start_Button", "Main_Menu/Exit_Button", "Main_Menu/About_Button", "About/About_No" })
			Make("NGUI/Camera/Anchor/Panel/" + button, typeof(Main_Menu_NGUI_Buttons));
		Make("Click_To_Start", typeof(Collider), typeof(ClickToStart));
	}

	// Finds or makes the object at path, its parents included, and adds the components.
	static GameObject Make(string path, params Type[] components)
	{
		Transform at = null;
		foreach (string part in path.Split('/'))
		{
			Transform next = at == null ? (Engine.Find("/" + part, true) ?? new GameObject(part)).transform : at.Find(part);
			if (next == null)
			{
				next = new GameObject(part).transform;
				next.parent = at;
				next.localPosition = Vector3.zero;
				next.localRotation = Quaternion.identity;
			}
			at = next;
		}
		foreach (Type component in components)
			at.gameObject.AddComponent(component);
		return at.gameObject;
	}
}

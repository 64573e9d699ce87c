/*
 * Forwards each click to the Main_Menu_Handler on /_Manager and passes this object's name to
 * identify the button.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Main_Menu_NGUI_Buttons : MonoBehaviour
{
	private Main_Menu_Handler handler;
	private string myName;

	public void Start()
	{
		handler = (Main_Menu_Handler)GameObject.Find("/_Manager").GetComponent("Main_Menu_Handler");
		myName = gameObject.name;
	}

	public void OnClick()
	{
		handler.Click( myName );
	}
}

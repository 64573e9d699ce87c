using System;
using UnityEngine;

// 
// Within the ship selection screen, this connects the notation
// of the buttons with the NGUI buttons.
// 

[System.Serializable]
public class NGUI_Buttons : MonoBehaviour
{
	private NGUI_Handler handler;
	private string myName;

	public void Start()
	{
		handler = (NGUI_Handler)GameObject.Find("/_Manager").GetComponent("NGUI_Handler");
		// The object's name is cached at Start and sent as the button id on every click.
		myName = gameObject.name;
	}

	public void OnClick()
	{
		handler.Click( myName );
	}
}

/*
 * On click, loads the scene at build index 1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ClickToStart : MonoBehaviour
{
	public void OnClick()
	{
		Application.LoadLevel( 1 );
	}
}

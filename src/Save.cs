/*
 * An empty component with no fields or methods of its own.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Save : MonoBehaviour
{
}

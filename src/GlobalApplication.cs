/*
 * Declares an empty serializable MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GlobalApplication : MonoBehaviour 
{
}

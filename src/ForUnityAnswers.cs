/*
 * Declares an empty component whose Main method does nothing.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class ForUnityAnswers : MonoBehaviour
{
  public virtual void Main()
  {
  }
}

/*
 * Behaviour script whose only method, Main, is empty.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class OperatingSystemManagement : MonoBehaviour
{
  virtual public void Main()
  {
  }
}

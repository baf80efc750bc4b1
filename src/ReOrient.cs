/*
 * A component whose only method, Main, is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class ReOrient : MonoBehaviour
{
	public virtual void Main()
	{
	}
}

/*
 * Builds a sentence by appending the smell field to a fixed prefix; Main is empty.
 */
using System;

[Serializable]
public class Poop
{
	public string smell = "stinky";
	
	public virtual string Fart()
	{
		string poopsmell = null;
		poopsmell = "your fart was " + smell;
		return poopsmell;
	}
	
	// Use this for initialization
	public virtual void Main()
	{
	}
}

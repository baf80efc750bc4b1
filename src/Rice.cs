using System;
using System.IO;
using UnityEngine;

[Serializable]
public class Rice : MonoBehaviour
{
	public Utilities u = new Utilities();
	public DirectoryInfo info = new DirectoryInfo("Assets/Resources");
	public XMLLoad x = new XMLLoad();
	public FileInfo[] fileInfo;
	public string stringPattern;
	public Texture[] textureArray;
	public GameObject[] prefabArray;
	
	// Use this for initialization
	public Rice() : base()
	{
		// Reads the folder at construction, from the working directory's Assets/Resources; where
		// there is no such folder, as in a built player, there are no files to count.
		fileInfo = info.Exists ? info.GetFiles() : new FileInfo[0];
		stringPattern = "_pf";
		// Both arrays are sized to the count of files matching "_pf"; their slots start out empty.
		textureArray = new Texture[u.GetResourcesCount(fileInfo, stringPattern)];
		prefabArray = new GameObject[u.GetResourcesCount(fileInfo, stringPattern)];
	}
	
	public virtual void Main()
	{
		print(Utilities.oSID);
	}
}

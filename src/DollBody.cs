using UnityEngine;

/// <summary>
/// Uses the DollBody fields' initial values, which are turned into the placement vector in the
/// constructor.
/// </summary>
[System.Serializable]
public class DollBody : MonoBehaviour
{
	public  GameObject doll_body;
	public  object screenSpace;
	public float dollBodyPlacementX = 9.6f;
	public float dollBodyPlacementY = 0.01f;
	public float dollBodyPlacementZ = -8;
	private Vector3 dollBodyPlacement;
	private object dollBodyValue ;
	public DollBody ()
	{
		dollBodyPlacement = new Vector3(dollBodyPlacementX,dollBodyPlacementY,dollBodyPlacementZ);
	}
	public virtual void  Start ()
	{
		screenSpace = Camera.main.WorldToScreenPoint(transform.position);
		print("dollBodyPlacement is "+dollBodyPlacement) ;
		Vector2 dollBodyCoord = Camera.main.ScreenToWorldPoint(dollBodyPlacement);
		print("dollBodyCoord is "+dollBodyCoord) ;
		// The copy made here is the one turned, whatever its prefab's name and however many of these
		// components run.
		GameObject Instance = Instantiate(doll_body, dollBodyPlacement, Quaternion.identity ) as GameObject;
		Instance.transform.Rotate(270,180,0);
		
	}
	public virtual void  Main (){}
}

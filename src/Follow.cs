using UnityEngine;

public class Follow : MonoBehaviour 
{
	public Transform target;
	private Vector3 targetPos;
	
	// Update is called once per frame
	void Update () 
	{
		// Keeps this object's depth and trails the target 12 units to its left, matching its
		// height.
		targetPos = transform.position;
		targetPos.y = target.position.y;
		targetPos.x = target.position.x - 12;
		
		transform.position = targetPos;		
	}
}

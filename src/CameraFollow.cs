using UnityEngine;

public class CameraFollow : MonoBehaviour
{

	public Transform target;

	public bool crashed;

	private bool following;


	public void unPause()
	{
		following = true;
	}

	void LateUpdate()
	{
		// Follows the sled's x and y and keeps the camera's own depth.
		if (following && !crashed)
		{
			transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
		}
	}
}

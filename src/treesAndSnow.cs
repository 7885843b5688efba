using UnityEngine;

public class treesAndSnow : MonoBehaviour
{

	public Transform target;

	public GameObject tree;

	public float spacing = 10f;

	private bool paused = true;
	private float lastRow;


	public void unPause()
	{
		paused = false;
		lastRow = target.position.y;
	}

	void Update()
	{
		// A new row goes one spacing ahead whenever the sled comes within spacing of the last one.
		// The tree's startingObject scatters it around the sled's x.
		if (!paused && lastRow - target.position.y < spacing)
		{
			lastRow += spacing;
			Instantiate(tree, new Vector3(target.position.x, lastRow, 0f), Quaternion.identity);
		}
	}
}

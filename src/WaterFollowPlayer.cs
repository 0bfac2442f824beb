/*
 * Keeps a water surface near the main camera by moving it under the camera, at sea level plus
 * fixedAltitude, whenever the two are more than distanceThreshold apart.
 */
using UnityEngine;

public class WaterFollowPlayer : MonoBehaviour
{

	public GameObject player;
	public float fixedAltitude;
	private Transform t;
	public Transform seaLevel;
	public float distanceThreshold = 200f;

	// Use this for initialization
	void Start ()
	{
		t = transform;


	}
	
	void LateUpdate ()
	{
		if(seaLevel == null)
		{
			seaLevel = (GameObject.FindGameObjectWithTag("SeaLevel")).transform;
		}

		player = Camera.mainCamera.gameObject;
		if(player!=null)
		{
		// The distance is measured in three dimensions, so camera height above the water counts
		// toward the threshold.
		if(Vector3.Distance (player.transform.position, transform.position) > distanceThreshold)
		{
			t.position =new Vector3(player.transform.position.x, seaLevel.position.y+fixedAltitude, player.transform.position.z);
		}
		}

	}
	
	
	
}

/**
 * CloudBillboard
 */
using UnityEngine;

/// <summary>
/// Put this script to your cloud (2D BillBoard).
/// You dont need to change this script if you are a beginner.
/// You just need to change the parameter in Inspector if you know what you are doing.
/// </summary>
public class CloudBillboard : MonoBehaviour {
	/// <summary>
	/// If this is set in the Inspector, Start caches its transform; otherwise Update keeps
	/// searching by the "Player" tag.
	/// </summary>
	public GameObject player;// Player's transform is the object that you want this cloud to look at
	private Transform t;
	private Transform t_player;
	/// <summary>
	/// Stays 0 until Once runs after one second, so the first SlowUpdate hides any cloud at a
	/// positive distance.
	/// </summary>
	private float maxRenderingDistance;

	public bool alwaysLookAtPlayer = true;// Always look at the player (Should be disable for the object flying in space)
	public bool autoDisableRenderIfTooFar = true;// Just for optimization performance (Help to reduce the number of object rendering)

	private void Start () {
		this.renderer.enabled = false;// Make sure that the rendering is disabled (that is the reason why we need the black terrain, so we don't see the big clouds sprite enlarge behind us
		t = this.transform;// Cache the transform first

		if (player != null) {
			t_player = player.transform;// cache the transform of a player assigned in the Inspector
		}

		// These 2 methods help to keep the performance of game balance

		InvokeRepeating("SlowUpdate", 0f, 1f);// The update that happend 1 second per time

		Invoke ("Once", 1f);// Just update one time
	}

	private void Once () {
		// GetFloat returns 0 when the key is missing, which hides every cloud not exactly at the
		// player.
		maxRenderingDistance = PlayerPrefs.GetFloat (Utils.keyCloudMaxDistance);// Get the cloud sprite rendering distance from the PlayerPrefs
	}

	// Update is called once per frame
	void Update () {

		if (player == null) {
				
			player = GameObject.FindGameObjectWithTag ("Player");

			if (player) {
				t_player = player.transform;// cache the transform of player
			}
		} else {
			// Always face the cloud object to the player
			if (alwaysLookAtPlayer) {
				t.LookAt (t_player.position);
			}
		}


	}

	// Implement in slow update, the performance will improve quite a lot
	private void SlowUpdate () {
		// When autoDisableRenderIfTooFar is false, nothing here turns on the renderer that Start
		// disabled.
		if(player != null && autoDisableRenderIfTooFar){
			// Calculate the distance between the Cloud object and the player
			float dist = Vector3.Distance (t_player.position, t.position);
			
			// Strictly greater, so a cloud at exactly the limit still renders.
			if (dist > maxRenderingDistance) {
				this.renderer.enabled = false;// If it is too far, disable it, just help to optimize the performance
			} else {
				this.renderer.enabled = true;// If it is near, enable the rendering/ showing the cloud objects
			}
		}
	}
}

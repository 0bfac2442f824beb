/*
 * Networked wrapper for one aircraft under Photon. On instantiation it spawns either the local
 * player prefab or, for a remote owner, an observer prefab, and caches that aircraft's transform,
 * rigidbody and StateSyncNET. The owner streams the pose and the StateSyncNET state. Remote copies
 * buffer each sample and, in Update, steer the observer's rigidbody toward the newest sample
 * extrapolated by its age. Pause, resume, calibrate and restart messages are forwarded to the
 * spawned aircraft.
 */
using UnityEngine;
using System.Collections;

public class PlayerManagerNET : Photon.MonoBehaviour
{
	internal struct State
	{
		internal double timestamp;

		internal Vector3 pos;

		internal Vector3 velocity;

		internal Quaternion rot;

		internal Vector3 angularVelocity;
	}

	public StateSyncNET targetStateSync;

	public bool isRemote;

	public GameObject playerPrefab;

	public GameObject obsrvrPrefab;

	public GameObject player;

	private int m_TimestampCount;

	private Transform playerTransform;

	private Rigidbody playerRigid;

	private int framesOutOfRange;

	public Vector3 playerPosition = Vector3.zero;

	public Vector3 correctPlayerPos = Vector3.zero;

	public Quaternion correctPlayerRot = Quaternion.identity;

	public Vector3 correctVelocity = Vector3.zero;

	public double m_InterpolationBackTime = 0.1;

	public double m_ExtrapolationLimit = 0.5;

	/// <summary>
	/// Samples are kept newest first at index 0, and Update reads only that entry.
	/// </summary>
	private State[] m_BufferedState = new State[20];

	private void Start()
	{
		InvokeRepeating("SlowUpdate", 0f, 0.25f);
	}

	private IEnumerator OnPhotonInstantiate(PhotonMessageInfo info)
	{
		isRemote = !photonView.isMine;
		if (isRemote)
		{
			// Remote copies wait one second, then move to the object named by the first
			// instantiation data entry before spawning the observer.
			yield return new WaitForSeconds(1f);
			object[] objs = photonView.instantiationData;
			transform.position = GameObject.Find((string)objs[0]).transform.position;
		}
		gameObject.name += photonView.viewID.ID;
		if (isRemote)
		{
			player = (GameObject)Instantiate(obsrvrPrefab, transform.position, transform.rotation);
			player.BroadcastMessage("SetOwnerName", photonView.owner.name);
		}
		else
		{
			player = (GameObject)Instantiate(playerPrefab, transform.position, transform.rotation);
		}
		targetStateSync = player.GetComponent<StateSyncNET>();
		playerTransform = player.transform;
		playerRigid = player.rigidbody;
		yield return new WaitForSeconds(0f);
	}

	private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			if (playerTransform)
			{
				// Position is sent relative to this object, and the receiver adds its own position
				// back. Reads below must follow this exact write order.
				stream.SendNext(playerTransform.rigidbody.position - transform.position);
				stream.SendNext(playerTransform.rigidbody.rotation);
				stream.SendNext(playerTransform.rigidbody.velocity);
				stream.SendNext(targetStateSync.state);
			}
			return;
		}
		Vector3 angularVelocity = Vector3.zero;
		Vector3 posn = (Vector3)stream.ReceiveNext() + transform.position;
		Quaternion rot = (Quaternion)stream.ReceiveNext();
		Vector3 velocity = (Vector3)stream.ReceiveNext();
		if (targetStateSync)
		{
			targetStateSync.state = (int)stream.ReceiveNext();
		}
		// Every entry moves one slot older, which drops the oldest of the 20 samples before the
		// new one is stored at index 0.
		for (int i = m_BufferedState.Length - 1; i >= 1; i--)
		{
			m_BufferedState[i] = m_BufferedState[i - 1];
		}
		State state = default(State);
		state.timestamp = info.timestamp;
		state.pos = posn;
		state.velocity = velocity;
		state.rot = rot;
		state.angularVelocity = angularVelocity;
		m_BufferedState[0] = state;
		m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
	}

	private void Update()
	{
		if (isRemote && playerRigid != null)
		{
			State state = m_BufferedState[0];
			// The age is the seconds since the sample was sent, used for linear extrapolation. For
			// example, a sample 0.2 s old at 50 m/s puts the target 10 m ahead.
			float age = (float)(PhotonNetwork.time - state.timestamp);
			Vector3 target = state.pos + state.velocity * age;
			// Within 20 m, the body eases toward the target by age/10 each frame. Beyond that, it
			// waits 50 consecutive frames before snapping, so a brief jump in the data does not
			// teleport it.
			if (Vector3.Distance(playerTransform.rigidbody.position, target) < 20f)
			{
				playerRigid.position = Vector3.Lerp(playerRigid.position, target, age / 10f);
				framesOutOfRange = 0;
			}
			else if (++framesOutOfRange >= 50)
			{
				playerRigid.position = target;
				framesOutOfRange = 0;
			}
			playerRigid.rotation = Quaternion.Lerp(playerRigid.rotation, state.rot, Time.deltaTime * 5f);
			playerRigid.velocity = state.velocity;
		}
	}

	private void SlowUpdate()
	{
	}

	private void AccelerometerCalibrate()
	{
		player.BroadcastMessage("AccelerometerCalibrate");
	}

	private void GamePause()
	{
		player.BroadcastMessage("GamePause");
	}

	private void GameResume()
	{
		player.BroadcastMessage("GameResume");
	}

	private void OnDestroy()
	{
		// The spawned aircraft is a separate object, so it is destroyed here along with this
		// wrapper.
		Destroy(player);
		Resources.UnloadUnusedAssets();
	}

	private void GameRestart(Transform tSpawnSpot)
	{
		if (player)
		{
			// The aircraft is placed at the spawn spot before broadcasting, so receivers such as
			// SnapOnTerrain start from the new pose.
			player.transform.position = tSpawnSpot.position;
			player.transform.rotation = tSpawnSpot.rotation;
			player.BroadcastMessage("GameRestart");
		}
	}
}

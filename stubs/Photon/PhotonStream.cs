// Stand-in for Photon PUN's PhotonStream and PhotonMessageInfo: the values of one OnPhotonSerializeView, and who sent a message when.
using System.Collections.Generic;
using UnityEngine;

public class PhotonStream {
	readonly bool writing;
	readonly List<object> values = new List<object>();
	int next;

	internal PhotonStream(bool writing, object[] received) {
		this.writing = writing;
		if (received != null) values.AddRange(received);
	}

	public bool isWriting {
		get { return writing; }
	}

	internal int Count {
		get { return values.Count; }
	}

	public void SendNext(object obj) {
		if (!writing) {
			Debug.LogError("PhotonStream: SendNext on a stream that is being read");
			return;
		}
		values.Add(obj);
	}

	/// <summary>The next value in writing order; null with an error past the end.</summary>
	public object ReceiveNext() {
		if (writing) {
			Debug.LogError("PhotonStream: ReceiveNext on a stream that is being written");
			return null;
		}
		if (next >= values.Count) {
			Debug.LogError("PhotonStream: ReceiveNext past the " + values.Count + " values sent");
			return null;
		}
		return values[next++];
	}

	internal object[] ToArray() {
		return values.ToArray();
	}
}

public class PhotonMessageInfo {
	readonly PhotonPlayer senderPlayer;
	readonly double time;

	internal PhotonMessageInfo(PhotonPlayer sender, double timestamp) {
		senderPlayer = sender;
		time = timestamp;
	}

	/// <summary>The server time (as PhotonNetwork.time) when it was sent.</summary>
	public double timestamp {
		get { return time; }
	}

	public PhotonPlayer sender {
		get { return senderPlayer; }
	}
}

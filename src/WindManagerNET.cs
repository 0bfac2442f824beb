/*
 * Creates one wind object with a random direction, networked as a scene object when online or
 * local otherwise, configures its SimWind and reports the direction to its parents.
 */
using UnityEngine;

public class WindManagerNET : MonoBehaviour {
	public GameObject windObjectPrefab;

	public float maxWindSpeed = 10.5f;
	public float minWindSpeed = 0.5f;

	SimWind.WindDirection windDir;

	void GenerateWinds (bool isOnline)
	{
		// The integer form of Random.Range excludes its upper bound, so this yields 1 to 9 and
		// every case is reachable.
		switch(Random.Range(1,10))
		{
		case 1:	windDir = SimWind.WindDirection.NE; 	break;
		case 2:	windDir = SimWind.WindDirection.NW; 	break;
		case 3:	windDir = SimWind.WindDirection.SE; 	break;
		case 4:	windDir = SimWind.WindDirection.SW; 	break;
		case 5:	windDir = SimWind.WindDirection.N; 		break;
		case 6:	windDir = SimWind.WindDirection.S; 		break;
		case 7:	windDir = SimWind.WindDirection.E; 		break;
		case 8:	windDir = SimWind.WindDirection.W; 		break;
		case 9:	windDir = SimWind.WindDirection.Calm; 	break;
		}

		GameObject tmpWind=null;

		if(isOnline && PhotonNetwork.connected)
		{
			// The instantiation data order, direction then maximum then minimum speed, must match
			// how WindObjectNET reads it.
			tmpWind = PhotonNetwork.InstantiateSceneObject(windObjectPrefab.name,this.transform.position, this.transform.rotation, 0, new object[]{ windDir, maxWindSpeed, minWindSpeed});
		}
		else
		{
			tmpWind = (GameObject)Instantiate(windObjectPrefab, this.transform.position, this.transform.rotation);		
		}

		SimWind sw = tmpWind.GetComponent<SimWind>();

		sw.windDir = windDir;
		sw.vWindMax = maxWindSpeed;
		sw.vWindMin = minWindSpeed;

		tmpWind.transform.parent = this.transform;

		SendMessageUpwards("WindGenerated",sw.windDir);

	}
}

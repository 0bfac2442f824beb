/*
 * Turns one airspeed needle every 0.05 seconds. Forward airspeed times speedConvFact is mapped to
 * an angle by linear interpolation in speedTable, whose entries are the angles for 0, 10, 20 and
 * so on. That angle is added to the needle's start-up rotation on the chosen axis.
 */
using UnityEngine;

public class ASI : MonoBehaviour {
	public SimAircraft aircraft;
	public GameObject objIndicator;
	public string RotateAxis = "Z";
	public bool isReverse;
	
	private Transform t;
	public float speed = 0f;
	
	public float[] speedTable;
	
	private Vector3 orgAngles;
	private float angle;

	private float updatePeriod = 0.05f;
	public float speedConvFact = 1.94384f;
	
	void Start () {
		t = objIndicator.transform;
		orgAngles = t.transform.localEulerAngles;
		InvokeRepeating("SlowUpdate", 0, updatePeriod);
	}

	void SlowUpdate(){
		speed = aircraft.fwdAirspeed * speedConvFact;
		angle = getSpeedFromTable(speed, speedTable);
		
		if(isReverse) angle = -angle;
		
		switch(RotateAxis){
			case "X":
			t.localEulerAngles = new Vector3(orgAngles.x + angle ,orgAngles.y, orgAngles.z);
			break;
			case "Y":
			t.localEulerAngles = new Vector3(orgAngles.x ,orgAngles.y+angle, orgAngles.z);
			break;
			case "Z":
			t.localEulerAngles = new Vector3(orgAngles.x ,orgAngles.y, orgAngles.z+angle);
			break;
		}
		
	}
	
	/// <summary>
	/// For example, speed 25 gives h 2.5, ai 2 and au 3, so the result is an + (av − an) × (h −
	/// ai): halfway between entries 2 and 3. Speed 0 gives ai −1, which clamps to 0, so the result
	/// is data[0]. Beyond the table both indices clamp to the last entry, so the reading stays
	/// flat.
	/// </summary>
	private float getSpeedFromTable(float speed, float[] data){
		float h = speed/10f;
		float ai = Mathf.CeilToInt(h) - 1f;
		float au = Mathf.CeilToInt(h);
		float an = lookUp((int)ai, data);
		float av = lookUp((int)au, data);
		float ad = av - an;
		float ct = an - ad * ai;
		return ad*h + ct;
	}
	
	/// <summary>
	/// An empty table makes index −1 here and throws.
	/// </summary>
	private float lookUp(int index, float[] data){
		if(index<0)index = 0;
		if(index>=data.Length)index = data.Length - 1;
		return data[index];
	}
	
}

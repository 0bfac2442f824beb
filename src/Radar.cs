/*
 * Marks nearby colliders on screen. Every 2 seconds it caches the colliders on layerMask within
 * 100 km of this object. Each OnGUI pass then labels every cached object not tagged Player that
 * lies in front of the main camera, clamped 25 pixels inside the screen edges. Objects on layer 13
 * get a marker, their distance or their owner's name, depending on range. Other objects get their
 * distance, a distance-to-height ratio and an arrow.
 */
using UnityEngine;

public class Radar : MonoBehaviour {
	
	public LayerMask layerMask;
	public Collider[] cacheTargetColliders;
	private Transform t;
	
	//GUI
	public Texture2D arrowTexture;
	public GUIStyle style;
	
	//conf
	private float radarRadius = 100000f;
	private float showCrossMode = 50000f;
	private float showDistanceMode = 10000f;
	private float showNameMode = 5000f;

	private float distConvFact = 0.001f;
	private string unit = "km";
	
	void Start () {
		t = transform;
		InvokeRepeating("SlowUpdate", 0, 2f);
		
		//set display unit
		if(GlobalGeneric.instrumentType == GlobalGeneric.InstrumentType.Imperial){
			distConvFact = 0.000539957f;
			unit = "nm";
		}else{
			distConvFact = 0.001f;
			unit = "km";
		}
	}
	
	void SlowUpdate(){
	  // The whole array is replaced every 2 seconds. Objects destroyed in between stay in it, and
	  // Unity's destroyed objects compare equal to null, which is why OnGUI checks for null.
	  cacheTargetColliders = Physics.OverlapSphere(t.position, radarRadius, layerMask.value);
	}
	
	void OnGUI() {
		foreach (Collider collider in cacheTargetColliders) {
			if (collider != null) {
				GameObject Go = collider.gameObject;
				if((Go!=null) && (Go.tag != "Player") ){
					highlightTarget(Go);
				}
			}
		}
	}
	
	private void highlightTarget(GameObject go){
		Camera c = Camera.main;
		if(go == null) return;
		if(c == null) return;
		
		Vector3 diff = go.transform.position - c.transform.position;
		float forwardDot = Vector3.Dot(c.transform.forward, diff);	
		Vector3 spot = c.WorldToScreenPoint(go.transform.position);
		float tx = spot.x;
		// WorldToScreenPoint counts y up from the bottom, while GUI rectangles count y down from
		// the top, hence the flip.
		float ty = Screen.height - spot.y;

		// Points behind the camera also project to screen coordinates, so only a positive dot
		// product with the camera's forward is drawn.
		if(forwardDot>0){
			if(tx > Screen.width - 25)tx = Screen.width - 25;
			if(tx < 25)tx = 25;
			if(ty < 25f)ty = 25;
			if(ty > Screen.height - 25)ty = Screen.height - 25;

			DrawHighlight(tx, ty, go);
		}
	}
	
	private void DrawHighlight(float tx, float ty, GameObject go){
		float distMeter = Mathf.Round(Vector3.Distance(t.position, go.transform.position)) ;
		
		if(go.layer == 13){
		    // Aircraft
			if (distMeter <= showCrossMode && (distMeter > showDistanceMode)) {
          		GUI.Label(new Rect(tx, ty, 100, 100), "[x]", style);
			}else if(distMeter <= showDistanceMode && (distMeter > showNameMode)){
          		GUI.Label(new Rect(tx, ty + 10, 100, 100), string.Format("{0:0 . 0} "+unit, distMeter*distConvFact), style);
			}else if(distMeter <= (showNameMode)){
				if(PhotonNetwork.connected){
	          		OwnerInfo owner = go.GetComponent<OwnerInfo>();
	          		if(owner){
	          			GUI.Label(new Rect(tx, ty + 10, 100, 100), owner.ownerName, style);
					}else{
						GUI.Label(new Rect(tx, ty + 10, 100, 100), string.Format("{0:0 . 0} "+unit, distMeter*distConvFact), style);
					}	
				}else{
					GUI.Label(new Rect(tx, ty + 10, 100, 100), string.Format("{0:0 . 0} "+unit, distMeter*distConvFact), style);
				}
			}
        }else{
	       	//show in which angle
	       	float slope = distMeter/( transform.position.y - go.transform.position.y );
	       	if(slope>99) slope = 99;
	       	if(slope<0){
	       	  GUI.Label(new Rect(tx - 50, ty, 200, 100), string.Format("{0:0 . 0} "+unit+" (~/1)", distMeter*distConvFact, slope), style);
	        }else{
	       	  GUI.Label(new Rect(tx - 50, ty, 200, 100), string.Format("{0:0 . 0} "+unit+" ({1:0}/1)", distMeter*distConvFact, slope), style);
	        }
			// The 32 × 32 arrow is centred horizontally on the point and sits just above it.
			GUI.DrawTexture(new Rect(tx-16, ty-32, 32, 32), arrowTexture);
        }
	}
}

/*
 * Reacts to the touch messages from TouchInput. It drags its object from where it was touched,
 * within travel limits, and publishes the offset as a normalized output. It also reports taps and
 * long holds by message. Timing uses a counter stepped in FixedUpdate and reset at each touch
 * down.
 */
using UnityEngine;
public class TouchReceiver : MonoBehaviour {
	public GameObject touchEventTarget;
	public bool allowTap;
	public bool allowDrag=true;
	public bool allowTapHold;
	public bool autoCenter;
	public bool DragXAxisAllow=true;
	public bool DragYAxisAllow=true;
	public bool ReverseX;
	public bool ReverseY;
	/// <summary>
	/// Tap and hold limits count FixedUpdate steps, not seconds.
	/// </summary>
	private int tapMaxTime = 15;
	private int tapMinTime = 0;
	public int tapHoldTime = 100;
	private Transform t;
	public float sense = 0.05f;
	public Vector2 travelLimitMax=new Vector2(0.25f, 0.25f);
	public Vector2 travelLimitMin=new Vector2(-0.25f, -0.25f);
	public Vector2 output=Vector2.zero;
	public Vector3 orgPos;
	private Vector3 downPos;
	private Vector3 downOrgPos;
	private bool down;
	public Vector3 touchPosition=Vector3.zero;
	private int counter = 0;
	private int counterMax = 1000;
	private float dx;
	private float dy;
	private float dz;
	private float prevDy;
	private float prevDx;
	// Use this for initialization
	void Start () {
		t = transform;
		orgPos = new Vector3(t.position.x, t.position.y, t.position.z);
		downPos = orgPos;
	}
	
	void FixedUpdate () {
		counter++;		
		// The counter wraps after 1000 steps; while held with hold enabled, TouchDown is broadcast
		// each time the counter passes tapHoldTime, and the counter then restarts.
		if(counter > counterMax)			counter=0;

		if(down && counter > tapHoldTime && allowTapHold)		{
			if(touchEventTarget != null) touchEventTarget.BroadcastMessage("TouchDown",name);
			counter=0;		}	}
	void touchDown(Vector3 pos)
	{
		touchPosition = pos;
		if(!down)
		{
			downPos = pos;
			downOrgPos=t.position; 
			down=true; 
			counter=0;
			// A new drag starts from zero, so the limit checks compare with this drag's moves only.
			prevDx = 0; prevDy = 0;

		}
	}
	void touchMove(Vector3 dest)
	{
		touchPosition = dest;
		if(allowDrag && down)
		{
			float tmpX = t.position.x;			float tmpY = t.position.y;

			if(DragXAxisAllow)			{
			
			dx = (dest.x-downPos.x);

			float diffDx = dx-prevDx;

			// Past a limit, a move that pushes further out is dropped whole, Y included, while
			// moves back inward still apply.
			if(tmpX - orgPos.x < travelLimitMin.x && diffDx<0)					return;

			if(tmpX -orgPos.x> travelLimitMax.x && diffDx>0)					return;

			prevDx = dx;	}

			
			if(DragYAxisAllow)			{
			dy = (dest.y-downPos.y); 
			float diffDy = dy-prevDy;

			if(tmpY - orgPos.y < travelLimitMin.y && diffDy<0)       	             	return;  	        

			if(tmpY - orgPos.y> travelLimitMax.y && diffDy>0)		return;

			prevDy = dy;	}
			float tmpOutX = (tmpX - orgPos.x);			float tmpOutY = (tmpY - orgPos.y);
			if(ReverseX) tmpOutX = -tmpOutX;			if(ReverseY) tmpOutY=-tmpOutY;

			// Output is taken from the position before this move and divided by the limit range:
			// an offset of 0.25 over a range of 0.5 gives 0.5.
			output = new Vector2(tmpOutX/Mathf.Abs(travelLimitMax.x - travelLimitMin.x), tmpOutY/Mathf.Abs(travelLimitMax.y - travelLimitMin.y)); 

			// The object follows the pointer's offset from the touch down point, added to where
			// the object was at that moment.
			t.position= new Vector3(downOrgPos.x+dx, downOrgPos.y+dy, downOrgPos.z+dz);	}


	}
	void touchUp(Vector3 pos)
	{
		touchPosition = Vector3.zero;
		if(down)		{
			if(autoCenter)
			{
				resetTouch();
			}
			//back to orginal position, no output
			down=false;
			// A tap needs a release between 1 and 14 steps after touch down; it goes both to
			// touchEventTarget and to this object's own scripts.
			if(allowTap && counter < tapMaxTime && counter>tapMinTime) 
			{
				//tap sent to inspector target object named TouchTap
				if(touchEventTarget != null)
				{
					touchEventTarget.BroadcastMessage("TouchTap", name, SendMessageOptions.DontRequireReceiver);
				}
				//tap sent to owner script named TouchTap should be in same object
				BroadcastMessage("TouchTap", name, SendMessageOptions.DontRequireReceiver);

}
		}
	}
	
	public void resetTouch ()
	{
			t.position=orgPos;
			output = Vector2.zero;
	}
	
	public void setTouchEventTarget (GameObject target)
	{
		touchEventTarget = target;
	}

	public void setAllowHold (bool val)
	{
		allowTapHold = val;
	}
}

/*
 * Turns mouse or touch input into touchDown, touchMove and touchUp messages sent to the object a
 * pointer ray hit. Update polls input and routes each event through updateTouch, which picks a
 * camera. updateTouchCamera then records the point in touchPoints, and rayCast finds or reuses
 * that finger's receiver. The receiver and currCam chosen at touch down hold until touch up, so
 * one gesture keeps talking to one object.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour
{
    /// <summary>
    /// Finger ids at or above this limit are dropped in Update, which keeps them inside the
    /// touchPoints and receivers arrays.
    /// </summary>
    private const int touchLimit = 2;
		public Camera firstCamera;
		public Camera secondCamera;
		/// <summary>
		/// Camera of the gesture in progress; touchDown may switch it to secondCamera, and touchUp
		/// always sets it back to firstCamera.
		/// </summary>
		private Camera currCam;

	public float RayLen=1;
		//Up to two touches are tracked; on desktop the mouse acts as the first touch.
		public TouchPoint[] touchPoints = new TouchPoint[touchLimit];
		/// <summary>
		/// Object hit at touch down for each finger, held until touchUp clears it, so later moves
		/// reach it even off its collider.
		/// </summary>
		public GameObject[] receivers = new GameObject [touchLimit];
		private bool mouseDrag;
		public int touchCount=0;
		public struct TouchPoint
		{
			public Vector2 pos2pre;
			public Vector2 pos2;
			public Vector3 pos3;
			public Vector3 pos3pre;
			public bool active;
		};

    void Start()
    {
        currCam = firstCamera;
    }
    public void swapCamera()
    {
        Camera tmpCam = firstCamera;
        firstCamera = secondCamera;
        secondCamera = tmpCam;
    }
		void Update()
		{
			// Counted before this frame's input is handled, so it reflects the touches active at
			// the end of the previous frame.
			touchCount=0;
			foreach(TouchPoint tp in touchPoints)
			{
				if(tp.active)
					touchCount++;
			}


			if (Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)				{
				// mouseDrag makes the mouse act as finger 0: one down per press, then a move every
				// frame while held, including the press frame itself.
				if (Input.GetMouseButtonDown(0) && !mouseDrag)				{
					touchDown(0, Input.mousePosition);
					mouseDrag = true;				}
				if (mouseDrag)			{
					touchMove(0, Input.mousePosition);				}
				if (Input.GetMouseButtonUp(0))			{
					touchUp(0, Input.mousePosition);
					mouseDrag = false;				}			}
			else			{
				// Only the Began, Moved and Ended phases are forwarded, so a finger that holds
				// still sends nothing.
				foreach(Touch touch in Input.touches)				{
					if (touch.fingerId >= touchLimit)
						continue;

					switch (touch.phase)					{
						case TouchPhase.Began:					touchDown(touch.fingerId, touch.position);					break;
						case TouchPhase.Moved:					touchMove(touch.fingerId, touch.position);					break;
						case TouchPhase.Ended:					touchUp(touch.fingerId, touch.position);					break;					}				}			}		}
		void touchDown(int touch_id, Vector2 position)
		{
			updateTouch(touch_id, true, position, "touchDown");		}
		void touchMove(int touch_id, Vector2 position)
		{
			updateTouch(touch_id, true, position, "touchMove");		}
		void touchUp(int touch_id, Vector2 position)
		{
			updateTouch(touch_id, false, position, "touchUp");
			receivers[touch_id] = null;		}
		void updateTouch(int touch_id, bool active, Vector2 pos2, string strEvent)
		{
			
		// On touch down the current camera is tried first; if its ray reaches nothing, the second
		// camera is tried and becomes current when it hits.
		switch (strEvent) {

		case "touchDown": 
			if (!updateTouchCamera (currCam, touch_id, active, pos2, strEvent)) {

				if (secondCamera != null) {
					if (updateTouchCamera (secondCamera, touch_id, active, pos2, strEvent)) {
						currCam = secondCamera;
					}
				}
			}
			
				break;
		case "touchMove":
			updateTouchCamera (currCam, touch_id, active, pos2, strEvent);
			break;
		case "touchUp":
			updateTouchCamera(currCam, touch_id, active, pos2, strEvent);
			currCam = firstCamera;
			break;


					

		}
		}

		bool updateTouchCamera(Camera cam, int touch_id, bool active, Vector2 pos2, string strEvent)
		{
			touchPoints[touch_id].active = active;			touchPoints[touch_id].pos2 = pos2;
			touchPoints[touch_id].pos3 = cam.ScreenToWorldPoint(new Vector3(pos2.x, pos2.y, cam.nearClipPlane));
			bool res = rayCast(cam, touch_id, touchPoints[touch_id], strEvent);

			touchPoints[touch_id].pos2pre = touchPoints[touch_id].pos2;
			touchPoints[touch_id].pos3pre = touchPoints[touch_id].pos3;


			return res;
			
		}
		bool rayCast(Camera cam, int touch_id, TouchPoint tp, string strEvent)
		{
			// A new raycast happens only while the finger has no receiver, so after the first hit
			// the same object keeps receiving.
			if(receivers[touch_id] == null)			{
				
				Ray r = cam.ScreenPointToRay(new Vector3(tp.pos2.x, tp.pos2.y, cam.nearClipPlane));
				Debug.DrawRay(r.origin, r.direction*RayLen, Color.yellow);
				
				RaycastHit hitInfo;
				
				
				if(Physics.Raycast(r, out hitInfo, RayLen))
				{
					receivers[touch_id] = hitInfo.transform.gameObject;
				}			}
			
			if(receivers[touch_id] != null)
			{
					receivers[touch_id].BroadcastMessage(strEvent, tp.pos3, SendMessageOptions.DontRequireReceiver);

				return true;				}
			return false;
			}
		
    void OnDrawGizmos()
    {
        foreach (TouchPoint tp in touchPoints)
        {
            if (tp.active)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(tp.pos3, 0.1f);
            }
        }
    }
}

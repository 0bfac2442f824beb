using UnityEngine;

/// <summary>
/// Turns a TouchReceiver panel's output into pan deltas for one finger and a pinch zoom delta for
/// two, and zeroes both when the panel output is zero.
/// </summary>
public class TouchReceiverZoomPanExtension : MonoBehaviour {

	public TouchInput touchInput;
    public TouchReceiver touchPanel;
	public float panX=0;

	public float panY=0;
	float X;
	float Y;
	float prevX;
	float prevY;
	float panSense = 50;
	float zoomSense = 2;
	public float zoom_mag=0;
	float prevDistance=0;
	bool firstTime=true;

	void FixedUpdate () {
		if(touchPanel.output.magnitude > 0)
		{
			if(touchInput.touchCount==1){
			X = touchPanel.output.x;
			Y = touchPanel.output.y;
				
				firstTime = true;
				// Pan is the change in output since the last step times 50: output x going from
				// 0.10 to 0.12 gives panX 1.
				panX = (X - prevX)*panSense;
				panY = (Y - prevY)*panSense;
				prevX = X;
				prevY = Y;
				
				zoom_mag = 0;
			}
			else if(touchInput.touchCount == 2)
			{
				float distance =   Vector2.Distance(touchInput.touchPoints[0].pos2, touchInput.touchPoints[1].pos2)*zoomSense;
				// firstTime makes the first two-finger step yield zero zoom instead of a jump from
				// an old distance.
				if(firstTime)
				{
					prevDistance = distance;
				}
				firstTime=false;
				zoom_mag = distance - prevDistance; 
				prevDistance = distance;
			}
		} else {
			//touching released reset everything to zero.
			
			X=0;
			Y=0;
			prevX=0;
			prevY=0;
			panX=0;
			panY=0;
			zoom_mag = 0;
			firstTime=true;
		}
	
	}
}

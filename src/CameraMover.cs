/*
 * Glides this object toward one of the transforms in positions, matching its x and y and keeping
 * its own z. Next and previous steps stop at the ends of the array. SetLastPos remembers the
 * current index, so the next PrevPosition returns there instead of stepping back.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour {
	
	public Transform[] positions;
	Vector3 currentPos;
	public int currentIndex;
	public float smooth = 50.0f;
	int prevIndex = -1;


	// Use this for initialization
	void Start () {
		SetCurrentPos(currentIndex);
	}
	
	public void SetCurrentPos(int index)
	{
		currentIndex = index;
		currentPos = new Vector3(positions[currentIndex].position.x, positions[currentIndex].position.y, transform.position.z);
	}
	
	public int GetCurrentPos()
	{
		return currentIndex;
	}
	
	public void NextPosition()
	{
		currentIndex++;
		// Clamps at the last entry rather than wrapping round to the first.
		if ( currentIndex >= positions.Length ) { currentIndex = positions.Length - 1; }
		SetCurrentPos(currentIndex);
	}
	
	public void PrevPosition()
	{
		// A pending return index from SetLastPos takes priority and is consumed once.
		if ( prevIndex != -1 ) {
			SetCurrentPos(prevIndex);
			prevIndex = -1;
			return;
		}
		
		currentIndex--;
		if ( currentIndex < 0 ) { currentIndex = 0; }
		SetCurrentPos(currentIndex);
	}
	
	public void SetLastPos()
	{
		prevIndex = currentIndex;
		SetCurrentPos(positions.Length - 1);
	}

	
	// Update is called once per frame
	void FixedUpdate () {
		// Lerp clamps its factor to 1, so once fixedDeltaTime * smooth reaches 1 the move becomes
		// an immediate jump.
		transform.position = Vector3.Lerp(transform.position, currentPos, Time.fixedDeltaTime * smooth);
	}
}

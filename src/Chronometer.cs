/*
 * Shows elapsed ticks on an LCD as mm:ss, one tick per updatePeriod seconds, and wraps to 00:00
 * after maximumTimeInSecond.
 */
using UnityEngine;

public class Chronometer : MonoBehaviour {

	public TextMesh textLCD;
	private int min;
	private int sec;
	public float updatePeriod = 1;
	private int time;
	public int maximumTimeInSecond = 14400;
	
	void Start () {
		InvokeRepeating("SlowUpdate", 0, updatePeriod);
	}
	
	void SlowUpdate(){
		// Minutes are not capped at 59: 14400 ticks display as 240:00.
		min = time / 60;
		sec = time - min * 60;
		textLCD.text = string.Format("{0:00}:{1:00}",min,sec);
		time ++;
		if(time > maximumTimeInSecond) time = 0;
	}

}

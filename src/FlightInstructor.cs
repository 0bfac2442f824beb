/*
 * Shows scripted flight-lesson messages through a NaviText, in batches. Each coroutine shows one
 * batch and waits naviText.totalTime before the next. Takeoff_Procedure hides the ready button,
 * walks through seven batches, shows a single prompt and then re-shows the button. StartLauncher
 * and ReleaseHook show their batch 5 s after starting, but only when an instructor was requested
 * in preferences. LetsTakeoff shows the ready button except in competition mode.
 */
using System.Collections;
using UnityEngine;

public class FlightInstructor : MonoBehaviour {
	
	public NaviText naviText;
	public GameObject ReadyForTakeoff;
	
	string[] instructionTexts1 = {
		"Welcome to Zeltweg, Austria!",
		"Today, we will learn to fly the DG-808S.",
		"My name is David, I'm your flight instructor today."
	};
	
	string[] instructionTexts2 = {
		"Let me walk you through the cockpit.",
		"You could look around the cockpit by SWIPING your finger.",
		"SWIPE left and right, up and down for 360 degrees look around.",
		"To ZOOM in/out, PINCH with two fingers at the screen center.",
		"To return to center, simply TAP anywhere on the screen."
	};
	
	string[] instructionTexts3 = {
		"To see the aircraft from outside, TAP on 'VIEW' button.",
		"TAP on 'VIEW' again will go to the left wing tip view.",
		"Another TAP will bring you back to the cockpit view.",
		"360 degrees LOOK & ZOOM is also supported in outside views."
	};
	
	string[] instructionTexts4 = {
		"Excelent! Now, on the left side is your spoiler control."
	};
	
	string[] instructionTexts5 = {
		"Look down to the bottom of the screen,",
		"'GEAR' button for retract/deploy landing gear,",
		"'HOOK' button for tow hook releasing.",
		"The 'LIFTS' button shows thermals around."
	};
	
	string[] instructionTexts6 = {
		"The 'CENTER' button will re-center the accelerometer controls."
	};
	
	string[] instructionTexts7 = {
		"Alright, let's take-off."
	};
	
	/// <summary>
	/// A single string, so it is shown with showText rather than showTexts.
	/// </summary>
	string instructionTexts8 = "When you are ready for take-off, tap on \'<<READY>>\'";
	
	string[] instructionTexts9 = {
		"Remember to retract the landing gear.",
		"Release cable whenever you want or",
		"Or the hook will auto-unlatch"
	};
	
	string[] instructionTexts10 = {
		"Awesome take-off!!",
		"Now TAP on 'LIFTS' button to show thermals.",
		"Fly to the closest thermal."
	};	


	

	IEnumerator Takeoff_Procedure () {
		ReadyForTakeoff.SetActive(false);

		naviText.showTexts(instructionTexts1);
		// totalTime is read right after each showTexts call, so each wait matches the batch just
		// shown.
		yield return new WaitForSeconds(naviText.totalTime);
		naviText.showTexts(instructionTexts2);
		yield return new WaitForSeconds(naviText.totalTime);
		naviText.showTexts(instructionTexts3);
		yield return new WaitForSeconds(naviText.totalTime);
		naviText.showTexts(instructionTexts4);
		yield return new WaitForSeconds(naviText.totalTime);
		naviText.showTexts(instructionTexts5);
		yield return new WaitForSeconds(naviText.totalTime);
		naviText.showTexts(instructionTexts6);
		yield return new WaitForSeconds(naviText.totalTime);
		naviText.showTexts(instructionTexts7);
		yield return new WaitForSeconds(naviText.totalTime);
		naviText.showText(instructionTexts8);
		// The ready button comes back only after all seven batches and the prompt.
		ReadyForTakeoff.SetActive(true);
		// The coroutine ends after this wait, and nothing follows it.
		yield return new WaitForSeconds(30.0f);

	}
	
	IEnumerator StartLauncher() {
		// Started by the tow's StartLauncher broadcast; runs only when the instructor is requested, after a 5 s delay.
		if ( PlayerPrefs.GetInt(Utils.keyRequestInstructor) == 1 ) {
			yield return new WaitForSeconds(5.0f);
			naviText.showTexts(instructionTexts9);
			yield return new WaitForSeconds(naviText.totalTime);
		}
	}
	
	/// <summary>
	/// Same pattern as StartLauncher, but with the post-release batch.
	/// </summary>
	IEnumerator ReleaseHook() {
		if ( PlayerPrefs.GetInt(Utils.keyRequestInstructor) == 1 ) {
			yield return new WaitForSeconds(5.0f);
			naviText.showTexts(instructionTexts10);
			yield return new WaitForSeconds(naviText.totalTime);
		}
	}
	
	void LetsTakeoff () {
		// Competition mode hides the ready button.
		if ( PlayerPrefs.GetInt(Utils.keyCompetitionMode) == 1 ) {
			ReadyForTakeoff.SetActive(false);
		}else ReadyForTakeoff.SetActive(true);
	}
}

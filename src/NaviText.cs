/*
 * Shows timed, outlined on-screen messages, either one at a time through showText or as a queue
 * through showTexts, optionally paired with full-screen textures from showGUIs. FixedUpdate counts
 * physics steps while a message is shown and hides it after delayFactor steps per character. When
 * a queue is set and nothing is showing, FixedUpdate starts the next entry. Pausing hides the
 * current message and stops both the counting and the queue.
 */
using UnityEngine;

public class NaviText : MonoBehaviour {

	public GUIStyle guiStyle;
	public Rect viewPort = new Rect(0.5f, 0.5f, 0.5f, 0.25f);
	public float delayFactor = 50f; // higher is slower

	private float delayTime;
	private int counter;

	private int multi_text_counter;

	public	bool isDisplaying;
	
	private string[] multi_texts;
	private Texture[] multi_textures;

	private string textToDisplay;
	private Texture textureToDisplay;

	private bool isPaused;
	private bool isEnabledTextures;


	public float totalTime;
	
	public void GamePause()
	{
		isPaused = true;
	}
	
	public void GameResume()
	{
		isPaused = false;
	}
	
	public void disableTextures(){
		isEnabledTextures = false;
	}

	public void showGUIs(Texture[] textures)
	{
		multi_textures = textures;
		isEnabledTextures = true;
	}

	public void showTexts(string[] texts)
	{
		multi_texts = texts;
		multi_text_counter = 0;

		//total time
		int totalLen = 0;
		foreach(string s in texts){
			totalLen += s.Length;
		}

		// Estimated seconds for the whole queue: 30 characters at delayFactor 50 with a 0.02 s
		// fixed step gives 30 s.
		totalTime = totalLen * delayFactor * Time.fixedDeltaTime;
	}
	
	public void showText(string text)
	{	
		counter = 0;
		delayTime = delayFactor * text.Length;
		
		textToDisplay = text;
		isDisplaying = true;

		if(GetComponent<AudioSource>()){
			GetComponent<AudioSource>().Play();
		}
	}

	void FixedUpdate()
	{
		if(!isPaused)
		{
			if(isDisplaying){
				counter++;
				if(counter > delayTime){
					isDisplaying = false;
					counter = 0;
				}
			}


			if(multi_texts != null){
				
				if(multi_text_counter >= multi_texts.Length){
					multi_texts = null;
					multi_text_counter = 0;
				}
				else{
					if(!isDisplaying){
						showText(multi_texts[multi_text_counter]);

						if(isEnabledTextures){
							// Texture i is shown with text i.
							textureToDisplay = multi_textures[multi_text_counter];
						}

						multi_text_counter ++;
					}
				}
			}
		}
		else
		{
			isDisplaying = false;
		}
	}

	void OnGUI()
	{
		if(!isDisplaying){
			return;
		}

		Rect relativeViewPort = new Rect (
			Screen.width * viewPort.x, 
			Screen.height * viewPort.y, 
			Screen.width * viewPort.width,
			Screen.height * viewPort.height
		);



		Utils.DrawOutline(relativeViewPort, textToDisplay, guiStyle, Color.black, Color.yellow);

		if(isEnabledTextures && multi_textures != null && textureToDisplay != null){
			
			// Drawn over the whole screen after the text.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureToDisplay);
		}
	}


}

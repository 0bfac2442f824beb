using UnityEngine;

public class AutoAddMeshCollider : MonoBehaviour {
	
	// Shared resource //
	
	// Insert the parent object that contain the model
	public Transform parentTransform;
	
	public bool countProgress = true;// Descide whether is countng progress or not
	public bool startGameWhenFinish = true;// Start the game after finish

	public TextMesh counterText;
	
	////////////////////
	// Private variable //
	private int counter = 0;
	

	

	
	// Use this for initialization
	void Start () {
		// Repeat the method "AddMesh" every 0.05 seconds
		InvokeRepeating("AddMesh", 0f, 0.05f);
		
		// Replaces any Inspector value and needs an object tagged CounterText even when
		// countProgress is false.
		counterText = GameObject.FindGameObjectWithTag("CounterText").GetComponent<TextMesh>();
	}
	

	private void AddMesh(){

		if (countProgress) {
			// Taken before the increment, e.g. 5 of 20 children done shows 25%; the text is hidden
			// at the end, so 100% never shows.
			counterText.text = Mathf.Round((float)counter / parentTransform.childCount * 100f).ToString() + "%";
		}


		// One child per call every 0.05 seconds, so 100 children take about 5 seconds.
		Transform t = parentTransform.GetChild(counter);// Get the child of parent
		
		// Children that already have a collider are skipped but still counted.
		if(t.collider == null){

			t.gameObject.AddComponent("MeshCollider");
			t.renderer.castShadows = false;
			t.renderer.receiveShadows = true;
		}
		
		counter++;// Increase the counter
		
		
		
		// Check if it is finish or counter == the child count
		if(counter>= parentTransform.childCount){
			StartGame();
		}
		
	}
	
	// Start the game once
	private void StartGame(){

		if (countProgress) {
			counterText.gameObject.SetActive(false);
		}

		// Stop Repeat the method "AddMesh"
		CancelInvoke("AddMesh");

		if (startGameWhenFinish) {
			SendMessageUpwards ("GameStart");
		}

	}
}

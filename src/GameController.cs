using UnityEngine;

public class GameController : MonoBehaviour {

	public GameObject btnRestart;
	void Awake()
	{
		UIEventListener.Get(btnRestart).onClick = AnswerButtonClick; 
	}

	// Use this for initialization
	void Start () {
		btnRestart.SetActive (true);
		
	}
	
	// Update is called once per frame
	void Update () {
		// Hides restart once the end screen takes over.
		if(BearController.isGameOver){
			btnRestart.SetActive(false);
		}
	}
	
	void AnswerButtonClick(GameObject button)
	{
		// Matches the button's GameObject name, so renaming that object stops this branch.
		if (button.name == "Restart") {
			Application.LoadLevel("Game");
		}

	}
}

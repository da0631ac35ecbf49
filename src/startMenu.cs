/*
 * Runs the main menu. Awake sends all four buttons to one click handler, which branches on the
 * clicked object's name. Start reads a saved flag, and Play uses it to route the first play
 * through the tutorial scene and later plays straight to the game scene.
 */
using UnityEngine;
using System.Collections;

public class startMenu : MonoBehaviour {
	public GameObject start;
	public GameObject tutorial;
	public GameObject rate;
	public GameObject more;
	public GameObject loading;
	public int playerRank;
		
	void Awake (){
		// Puts time back to normal speed in case an earlier scene changed Time.timeScale.
		Time.timeScale = 1.0f;
		
		UIEventListener.Get (rate).onClick = AnswerButtonClick;
		UIEventListener.Get (more).onClick = AnswerButtonClick;
		UIEventListener.Get (tutorial).onClick = AnswerButtonClick;
		UIEventListener.Get (start).onClick = AnswerButtonClick;
	}

	void Start(){
		// GetInt returns 0 for a missing key, so a first run counts as not yet played.
		playerRank = PlayerPrefs.GetInt ("playerRank");
	}
	void AnswerButtonClick (GameObject button){
		
		if(button.name == "Play"){
			if(playerRank ==1){
				StartCoroutine("LoadLevel");
			}
			else{
				// Saved before the tutorial loads, so the next Play skips it.
				PlayerPrefs.SetInt("playerRank", 1);
				StartCoroutine("Tutorial");
			}
		}
		if(button.name == "tutorial"){
			
            StartCoroutine("Tutorial");
		}
		if(button.name == "More"){
			AdMob.displayInterstital();

		}
		if(button.name =="Rate"){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.DaltaDex.BearSimulator"); 
		}			

	}
	IEnumerator LoadLevel() {
		// The loading overlay stays visible while the scene loads in the background.
		loading.SetActive (true);
		AsyncOperation async = Application.LoadLevelAsync("Game");
		while(async.isDone){
			
			loading.SetActive(false);
		}
		yield return async;
	}
    IEnumerator Tutorial()
    {
        loading.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync("Tutorial");
        while (async.isDone)
        {

            loading.SetActive(false);
        }
        yield return async;
    }
   
}

/*
 * Wires the menu buttons to one handler that switches on GameObject name. Restart loads Level1
 * asynchronously behind a loading object, Menu reloads the Menu scene, and Rate opens the store
 * page in the browser.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {
	
	public GameObject loading;

	public GameObject btnRestart;
	public GameObject btnMenu;
	public GameObject btnRate;
	
	void Awake()
	{

		UIEventListener.Get(btnMenu).onClick = AnswerButtonClick; 
		UIEventListener.Get(btnRate).onClick = AnswerButtonClick; 
		UIEventListener.Get(btnRestart).onClick = AnswerButtonClick; 
	}

	void AnswerButtonClick(GameObject button)
	{
		// These names differ from the btnRestart-style names BearController matches, so each
		// scene's buttons must be named for its own controller.
		if (button.name == "Restart") {
			
			StartCoroutine("LoadLevel");
		}
		
		if (button.name == "Menu") {
			StartCoroutine("MenuLoad");
		}

		if (button.name == "Rate") {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.DaltaDex.BearSimulator");
		}

	}
	
	IEnumerator LoadLevel()
	{
		loading.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync("Level1");
		while (async.isDone) {
			loading.SetActive(false);
		}
		yield return async;
	}
	
	IEnumerator MenuLoad()
	{
		loading.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync("Menu");
		while (async.isDone) {
			loading.SetActive(false);
		}
		yield return async;
	}
}

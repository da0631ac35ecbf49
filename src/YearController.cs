/*
 * Sets up a year from the value saved in PlayerPrefs. It finds the pickup objects by tag and hides
 * some categories. It sets the static hunger gain per food, which BearController adds on each
 * pickup, places the bear, and picks how fast the time bar drains. Update then shrinks that bar
 * every frame and raises the static gameOverYear once the bar is empty, which BearController turns
 * into a lost round.
 */
using UnityEngine;
using System.Collections;

public class YearController : MonoBehaviour {
	
	public static float fruit;
	public static float stag;
	public static float bee;
	public static float human;
	public static float fish;
	public static int whichYear;
	public GameObject bear;
	public UISprite timeScale;
	private float timeFrame ;
	
	/// <summary>
	/// Fraction of the time bar lost per second. Year 0 uses 0.012, so a full bar lasts about 83 s;
	/// years 9 and up use 0.003, about 333 s.
	/// </summary>
	private float levelTime;
	private Vector3 bearPos;
	
	public HUDText hud;
	
	public static bool gameOverYear;
	
	public GameObject[] picnics;
	public GameObject[] fruits;
	public GameObject[] stags;
	public GameObject[] fishes;
	public GameObject[] humans;
	public GameObject[] bees;
	public GameObject[] guardians;
	
	private bool isTexted;
	
	void Start () {
		isTexted = false;
		gameOverYear = false;
		// FindGameObjectsWithTag returns only active objects, so these arrays hold what the scene
		// starts with enabled.
		guardians = GameObject.FindGameObjectsWithTag ("actionHero");
		picnics = GameObject.FindGameObjectsWithTag ("picnic");  
		fruits = GameObject.FindGameObjectsWithTag ("Fruit");
		stags = GameObject.FindGameObjectsWithTag ("stag");
		fishes = GameObject.FindGameObjectsWithTag ("Fish");
		humans = GameObject.FindGameObjectsWithTag ("Human");
		bees = GameObject.FindGameObjectsWithTag ("bee");
		timeScale.fillAmount = 1;
		
		whichYear = PlayerPrefs.GetInt("year");
		
		// In year 0 only fruit, humans, picnics and guardians stay active; at 0.03 per fruit, 34
		// fruits fill hunger.
		if (whichYear == 0) {
			foreach (GameObject g in bees) { g.SetActive(false);}
			foreach (GameObject g in stags) { g.SetActive(false);}
			foreach (GameObject g in fishes) { g.SetActive(false);}
			
			fruit = 0.03f; stag = 0.10f; fish = 0.10f; bee = 0.15f; human = 0.15f;
			levelTime =0.012f;
			bearPos = new Vector3 (104, 12.5f , 210);
			bear.transform.position = bearPos;
		}
		
		
		
		
		
		
		else if (whichYear == 1) {
			foreach (GameObject g in humans) { g.SetActive(false);}
			
			fruit = 0.025f; stag = 0.075f; fish = 0.075f; bee = 0.125f; levelTime = 0.011f;human = 0.125f;
			bearPos = new Vector3 (206f , 21.5f , 222f);
			bear.transform.position = bearPos;
			
			
		}
		else if (whichYear == 2) {
			foreach (GameObject g in stags) { g.SetActive(false);}
			foreach (GameObject g in humans) { g.SetActive(false);}
			
			
			fruit = 0.02f; 
			stag = 0.04f;
			fish = 0.04f;
			bee = 0.11f ;
			levelTime = 0.010f;
			human = 0.11f;
			bearPos = new Vector3 (137, 19 , 200);
			bear.transform.position = bearPos;
			
		} 
		else if (whichYear == 3) {
			foreach (GameObject g in stags) { g.SetActive(false);}
			foreach (GameObject g in bees) { g.SetActive(false);}
			
			fruit = 0.015f; stag = 0.035f; fish = 0.035f; bee = 0.10f; levelTime = 0.009f; human = 0.10f;
			bearPos = new Vector3 (206f , 21.5f , 222f);
			bear.transform.position = bearPos;
			
		} 
		else if (whichYear == 4) {
			
			foreach (GameObject g in fishes) { g.SetActive(false);}
			foreach (GameObject g in bees) { g.SetActive(false);}
			
			fruit = 0.015f; stag = 0.030f; fish = 0.030f; bee = 0.095f; human = 0.095f;
			levelTime = 0.008f;
			bearPos = new Vector3 (93f , 15f , 139f);
			bear.transform.position = bearPos;
			
		} 
		else if (whichYear == 5) {
			
			
			foreach (GameObject g in fruits) { g.SetActive(false);}
			
			fruit = 0.012f; stag = 0.037f; fish = 0.037f;
			bee = 0.15f; human = 0.15f;
			levelTime = 0.007f;
			bearPos = new Vector3 (137, 19 , 200);
			bear.transform.position = bearPos;
			
		} 
		else if (whichYear == 6) {
			
			foreach (GameObject g in bees) { g.SetActive(false);}
			foreach (GameObject g in fishes) { g.SetActive(false);}
			fruit = 0.01f; stag = 0.025f; fish = 0.025f; 
			bee = 0.085f; human = 0.085f;
			levelTime = 0.006f;
			bearPos = new Vector3 (104, 12.5f , 210);
			bear.transform.position = bearPos;
			
		} 
		else if (whichYear == 7) {
			
			// From year 7 on nothing is hidden, and the gains keep shrinking each year until year
			// 9.
			fruit = 0.008f; stag = 0.020f; fish = 0.020f; 
			bee = 0.070f; human = 0.070f;
			levelTime = 0.005f;
			bearPos = new Vector3 (206f , 21.5f , 222f);
			bear.transform.position = bearPos;
			
		} 
		else if (whichYear == 8) {
			
			fruit = 0.007f; stag = 0.018f; fish = 0.018f; 
			bee = 0.060f; human = 0.060f;
			levelTime = 0.004f;
			bearPos = new Vector3 (93f , 15f , 139f);
			bear.transform.position = bearPos;
			
		} 
		else if (whichYear == 9) {
			
			fruit = 0.005f; stag = 0.015f; fish = 0.015f; 
			bee = 0.040f; human = 0.040f;
			levelTime = 0.003f;
			bearPos = new Vector3 (137, 19 , 200);
			bear.transform.position = bearPos;
			
		}else if (whichYear%3 == 0) {
			
			// Years past 9 reuse the year 9 values and rotate the start position by whichYear % 3;
			// year 10, for example, gives 1 and starts at (93, 15, 139).
			fruit = 0.005f; stag = 0.015f; fish = 0.015f; 
			bee = 0.040f; human = 0.040f;
			levelTime = 0.003f;
			bearPos = new Vector3 (137, 19 , 200);
			bear.transform.position = bearPos;
			
		}else if (whichYear%3 == 1) {
			
			fruit = 0.005f; stag = 0.015f; fish = 0.015f; 
			bee = 0.040f; human = 0.040f;
			levelTime = 0.003f;
			bearPos = new Vector3 (93f , 15f , 139f);
			bear.transform.position = bearPos;
			
		}else if (whichYear%3 == 2) {
			
			fruit = 0.005f; stag = 0.015f; fish = 0.015f; 
			bee = 0.040f; human = 0.040f;
			levelTime = 0.003f;
			bearPos = new Vector3 (206f , 21.5f , 222f);
			bear.transform.position = bearPos;
			
		}
		
		
	}

	void Update () {
		
		
		// Warns once, when less than 30% of the time is left; in year 0 that comes after about 58
		// s.
		if (timeScale.fillAmount < 0.3f && isTexted == false) {
			hud.Add ("Hurry Up!", Color.red, 2f);
			isTexted = true;
		}
		// Draining stops once gameOverYear is set, and only the next Start clears that flag.
		if (gameOverYear == false) {
			StartCoroutine ("fillAmount");
		}
		if (timeScale.fillAmount <= 0) {
			gameOverYear = true;
			
		}
	}
	
	IEnumerator fillAmount(){
		// Subtracts before the wait, so the drain happens on the frame the coroutine is started;
		// the wait only keeps the coroutine alive.
		timeScale.fillAmount -= levelTime*Time.deltaTime;
		yield return new WaitForSeconds (1f);}

}

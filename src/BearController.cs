/*
 * Runs the player bear for one year. Each frame it reads the joystick, scales the health, hunger
 * and energy bars, and drains or restores those values through short coroutines. Collisions with
 * tagged objects either feed the bear or hurt it. The round ends through GameOver: it is a win
 * when hunger reaches 1, and a loss when health reaches 0 or YearController's static timer flag is
 * set. GameOver sets the static isGameOver, which hunters and GameController read. The year saved
 * in PlayerPrefs decides which level the reloaded scene builds.
 */
using UnityEngine;
using System.Collections;

public class BearController : MonoBehaviour {
	
	public EasyJoystick joystick;
	public EasyButton btnAction;
	public AudioSource footStep;
	public AudioSource bearAudio;
	public AudioSource painGrowlSource;
	public AudioClip growl;
	public AudioClip eatFruit;
	public AudioClip bite;
	
	public AudioClip painGrowl;
	public HUDText hudText;
	public int bearCount;
	public int whichYear;
	public GameObject bear;
	public GameObject loading;
	public GameObject beeParticle;
	public GameObject controller;
	public GameObject GameOverScreen;
	public UILabel goResult;
	
	private float nextSpawnTime;
	private float posHungry;
	
	public static int score = 0;
	public GameObject bearHealth;
	public GameObject bearHungry;
	public GameObject bearEnergy;
	public GameObject txtGameOver;
	
	public int beeAttackChance;
	
	[SerializeField]
	private float damageBloodAmount = 3.0f;
	[SerializeField]
	private float maxBloodIndication= 0.5f;
	
	public float waitHudTime =15f;
	/// <summary>
	/// Stat values run from 0 to 1 and are drawn by setting the x scale of the bar objects, so 0.5
	/// shows a half-filled bar.
	/// </summary>
	private float posEnergy = 1;
	private float posHealth = 1;
	private bool isEnergyFull=true;
	
	public static bool isVictory;
	public static bool isGameOver;
	public GameObject btnMenu;
	public GameObject btnRestart;
	public GameObject btnNext;
    /// <summary>
    /// Keeps the saved year from advancing more than once, since GameOver is called again on every
    /// frame the end condition still holds.
    /// </summary>
    private bool isUpdate;
	/// <summary>
	/// Set by GameOver; once true, the per-frame drain and recovery coroutines stop changing health
	/// and energy.
	/// </summary>
	private bool isPause;

    void Awake()
    {
        AdMob.destroyBanner();
        AdMob.init("YOUR_PUBLISHER_ID", "YOUR_PUBLISHER_ID");
        AdMob.requestInterstital("YOUR_INTERSTITIAL_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
        // All three end-of-round buttons share one handler, which tells them apart by GameObject
        // name.
        UIEventListener.Get(btnNext).onClick = AnswerButtonClick;
        UIEventListener.Get(btnMenu).onClick = AnswerButtonClick;
        UIEventListener.Get(btnRestart).onClick = AnswerButtonClick;
        GameOverScreen.SetActive(false);
    }



	
	void Start () {
		
		// Clears the static end flags left from the previous round, since statics outlive a scene
		// reload, and restores normal time.
		isGameOver = false;
		isVictory = false;
        AdMob.displayInterstital();
		whichYear = PlayerPrefs.GetInt("year");
        isUpdate = false;
		txtGameOver.SetActive(true);
		btnNext.SetActive(false);
		controller.SetActive(true);
		
		Time.timeScale = 1;
		
		beeParticle.SetActive(false);
		
		// Years 0 to 6 each get their own title line; any later year shows only its number,
		// counted from 1.
		if (whichYear == 0) {
			hudText.Add("Year "+ (whichYear+1).ToString () +" - Learn to be Bear", Color.green, 2);
		} 
		if (whichYear == 1) {
			hudText.Add("Year "+ (whichYear+1).ToString () +" - You will miss girls", Color.green, 2);
		} 
		if (whichYear == 2) {
			hudText.Add("Year "+ (whichYear+1).ToString () +" - Bees are missing you... ", Color.green, 2);
		} 
		if (whichYear == 3) {
			hudText.Add("Year "+ (whichYear+1).ToString () +" - Like a bear!", Color.green, 2);
		} 
		if (whichYear == 4) {
			hudText.Add("Year "+ (whichYear+1).ToString () +" - Welcome Stags!", Color.green, 2);
		} 
		
		if (whichYear == 5) {
			hudText.Add("Year "+ (whichYear+1).ToString () +" - Where is my ORANGES!", Color.green, 2);
		} 
		if (whichYear == 6) {
			hudText.Add("Year "+ (whichYear+1).ToString () +" - Don't touch my girl." , Color.green, 2);
		} 
		if (whichYear > 6) {
			hudText.Add("Year "+ (whichYear+1).ToString (), Color.green, 2);
		}
		
	}
	
	
	void Update () {
		
		// Tracks lost health: at health 0.5 this is 1 - 0.5 - 0.2 = 0.3, and at full health it is
		// -0.2.
		BleedBehavior.minBloodAmount = 1.0f - posHealth - 0.2f ;
		
		bearHungry.transform.localScale = new Vector3(posHungry,1,1);
		bearHealth.transform.localScale = new Vector3(posHealth,1,1);
		
		// Checks the range of every live hunter. Each frame starts a new coroutine that
		// subtracts once before its wait, so health drops 0.15 per second in range: about 6.7 s
		// from full.
		foreach (ActionHeroScript hunter in FindObjectsOfType<ActionHeroScript> ()) {
			if (hunter.range < 15) {
				StartCoroutine("attackAction");
				break;
			}
		}
		
		// Regenerates 0.01 health per second whenever health is below full and the round is still
		// on.
		if (posHealth < 1 && !isGameOver) {
			StartCoroutine("healthUp");
		}
		
		if (posHealth <= 0) {
			posHealth=0;
			GameOver ();
		}
		
		// Filling hunger wins the round; the clamp keeps the bar from overshooting after a large
		// meal.
		if (posHungry >=1) {
			posHungry = 1;
			isVictory = true;
			GameOver();
		}
		
		if (YearController.gameOverYear) {
			// isGameOver is still false only on the first frame, so the message appears once.
			if(!isGameOver)
			hudText.Add ("Too late" , Color.red, 2);
			GameOver();
		}
		
		if (posEnergy > 1){
			posEnergy = 1;
		}
		
		if (!bear.animation.isPlaying) {
			bear.animation.Play("general_idle0");
		}
		
		// A dead zone of 0.1 on either axis decides whether footsteps are audible.
		if (joystick.JoystickAxis.x > 0.1f || joystick.JoystickAxis.x < -0.1f || joystick.JoystickAxis.y > 0.1f || joystick.JoystickAxis.y < -0.1f)
		{
			footStep.volume = 0.2f;
		}else{
			footStep.volume = 0f;
		}
		
		// Pushing hard forward or back (|y| above 0.6) drains energy at 0.07 per second, about 14
		// s from full to empty; gentler input recovers it at 0.02 per second.
		if (joystick.JoystickAxis.y > 0.6f || joystick.JoystickAxis.y < -0.6f) {

			StartCoroutine("energyAction");
		} else {

			StartCoroutine("energyRecovery");
		}
		
		// With energy nearly empty and the stick past 0.5, the bear loses health at 0.01 per
		// second and its forward speed drops from 10 to 6.
		if (posEnergy <0.1f && (joystick.JoystickAxis.y >0.5 || joystick.JoystickAxis.y < -0.5)) {
			StartCoroutine ("lowEnergyHealth");
			joystick.speed.y = 6;
		} else {
			joystick.speed.y = 10;
		}		
	}
	
	void OnCollisionEnter(Collision col)
	{

		// Each tag's branch removes the object and changes the stats; food adds hunger by the
		// per-year amounts YearController sets in its Start.
		if(col.gameObject.tag=="bear")
		{
			hudText.Add ("+Bear Found" , Color.green, 1);
			bearCount++;
			Destroy (col.gameObject); 
			bearAudio.PlayOneShot(growl);
			
		}
		
		if(col.gameObject.tag=="Fruit")
		{

			hudText.Add ("+5 Score [Fruit]" , Color.green, 0.1f);
			Destroy (col.gameObject); 
			posEnergy += 0.05f;
			posHungry += YearController.fruit;
			bear.animation["battle_skill0"].wrapMode = WrapMode.Once;
			bear.animation.Play("battle_skill0");
			bearAudio.PlayOneShot(eatFruit);
		}
		
		if(col.gameObject.tag=="Fish")
		{

			hudText.Add ("+10 Score [Fish]" , Color.green, 1);
			Destroy (col.gameObject); 
			posEnergy += 0.05f;
			bear.animation["battle_skill0"].wrapMode = WrapMode.Once;
			bear.animation.Play("battle_skill0");
			posHungry += YearController.fish;
			bearAudio.PlayOneShot(painGrowl);
		}
		
		if(col.gameObject.tag=="Human")
		{

			hudText.Add ("+25 Score [Human]" , Color.green, 1);
			Destroy (col.gameObject); 
			posEnergy += 0.125f;
			posHungry += YearController.human;
			bear.animation["battle_skill0"].wrapMode = WrapMode.Once;
			bear.animation.Play("battle_skill0");
			bearAudio.PlayOneShot(bite);
		}
		
		if(col.gameObject.tag=="bee")
		{
			// The int overload of Random.Range excludes its upper bound, so this yields 0 or 1,
			// and a sting follows half of the honey pickups.
			beeAttackChance = UnityEngine.Random.Range(0,2);
		  
			posEnergy += 0.25f;

			posHungry += YearController.bee;
			
			hudText.Add ("+50 Score [Honey]" , Color.green, 1);
			Destroy (col.gameObject); 
			bear.animation["battle_skill0"].wrapMode = WrapMode.Once;
			bear.animation.Play("battle_skill0");
			
			bearAudio.PlayOneShot(painGrowl);
			if (beeAttackChance ==1) {
				
				StartCoroutine("beeAnimation");
			}
		}
		
		if(col.gameObject.tag=="stag")
		{
			
			hudText.Add ("+15 Score [Stag]" , Color.green, 1);
			Destroy (col.gameObject); 
			posEnergy += 0.075f;
			posHungry += YearController.stag;
			bear.animation["battle_skill0"].wrapMode = WrapMode.Once;
			bear.animation.Play("battle_skill0");
			bearAudio.PlayOneShot(bite);
		}
		
		if(col.gameObject.tag=="trap")
		{
			
			hudText.Add ("-Trap" , Color.red, 1);
			Destroy (col.gameObject); 
			// A trap takes 0.4 health, so three traps from full health end the round.
			posHealth-= 0.4f;
			BleedBehavior.BloodAmount=1;
			bear.animation["battle_skill0"].wrapMode = WrapMode.Once;
			bear.animation.Play("battle_skill0");
			painGrowlSource.PlayOneShot(painGrowl);
		}
		
		if(col.gameObject.tag=="actionHero")
		{
			
			hudText.Add ("-Guardian Attack," , Color.red, 2);
			hudText.Add ("+25 Score [Guardian]" , Color.green, 1);
			Destroy (col.gameObject); 
			// A guardian costs half the bear's health but adds a fixed 0.2 hunger, whatever the
			// year's settings.
			posHealth-= 0.5f;
			posHungry+= 0.2f;
			BleedBehavior.BloodAmount = 1;
			BleedBehavior.minBloodAmount += 0.1f;
			bear.animation["battle_skill0"].wrapMode = WrapMode.Once;
			bear.animation.Play("battle_skill0");
			bearAudio.PlayOneShot(painGrowl);
		}
		
	}
	
	void AnswerButtonClick(GameObject button)
	{
		// Restart and Next both reload the Game scene; Next differs only in that GameOver has
		// already saved the incremented year.
		if (button.name == "btnRestart") {

			StartCoroutine("LoadLevel");
		}
		
		if (button.name == "btnNext") {
			
			StartCoroutine("LoadLevel");
		}
		
		if (button.name == "btnMenu") {
			StartCoroutine("LoadMenu");
		}
		
		
	}
	
	void GameOver ()
	{
		
		if (isVictory) 
        {
			if (!isUpdate) {
				// Increments whichYear and saves it, so the next load of the Game scene sets up
				// the following year.
				PlayerPrefs.SetInt("year",whichYear += 1);
                isUpdate = true;
			}
			
			txtGameOver.SetActive(false);
			print ("victory");
			btnNext.SetActive(true);
			btnRestart.SetActive(false);
			goResult.text="Level Completed.";
		} 
		else 
        {
			goResult.text = "Failed. Learn to be a bear!";
			btnNext.SetActive(false);
		}

        AdMob.displayInterstital();
		whichYear = PlayerPrefs.GetInt("year");
		gameObject.rigidbody.freezeRotation = false;
		// Freezing position stops the bear from moving while its rotation is released.
		gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
		footStep.volume=0;
		isGameOver = true;
		isPause=true;
		GameOverScreen.SetActive(true);
		controller.SetActive(false);
	}
	
	/// <summary>
	/// Shows the swarm for 10 seconds before the sting lands, which takes 0.2 health.
	/// </summary>
	IEnumerator beeAnimation() {
		
		
		beeParticle.SetActive(true);
		
		yield return new WaitForSeconds(10f);
		
		posHealth -= 0.2f;
		hudText.Add ("-Bee Attack" , Color.red, 1);
		BleedBehavior.BloodAmount = 0.5f;
		BleedBehavior.minBloodAmount += 0.1f;
		beeParticle.SetActive(false);

	}
	
	/// <summary>
	/// As in the other stat coroutines, the change happens once, before the wait; the wait only
	/// keeps the coroutine alive and does not limit how often Update starts it.
	/// </summary>
	IEnumerator lowEnergyHealth(){
		
		if(!isPause){
			posHealth -= 0.01f * Time.deltaTime;
		}
		
		bearHealth.transform.localScale = new Vector3(posHealth,1,1);
		if (posHealth <= 0) {
			posHealth=0;
			GameOver ();
		}
		yield return new WaitForSeconds (1f);
	}
	
	IEnumerator healthDown(){
		
		if(!isPause){
			posHealth -= 0.01f * Time.deltaTime;
		}
		
		bearHealth.transform.localScale = new Vector3(posHealth,1,1);
		if (posHealth <= 0) {
			posHealth=0;
			GameOver ();
		}
		yield return new WaitForSeconds (1f);
	}
	
	IEnumerator energyAction(){
		
		if(!isPause && posEnergy >0 ){
			posEnergy -= 0.07f * Time.deltaTime;
		}
		bearEnergy.transform.localScale = new Vector3(posEnergy,1,1);
		yield return new WaitForSeconds (1f);
	}
	
	IEnumerator energyRecovery(){
		
		if (!isPause && posEnergy < 1) {
			posEnergy += 0.02f * Time.deltaTime;
		}
		bearEnergy.transform.localScale = new Vector3(posEnergy,1,1);
		
		yield return new WaitForSeconds (1f);
	}
	
	/// <summary>
	/// Hunter damage; the health bar itself is redrawn by Update each frame.
	/// </summary>
	IEnumerator attackAction(){
		
		if(!isPause && posHealth > 0){
			posHealth -= 0.15f * Time.deltaTime;
		}
		
		bearEnergy.transform.localScale = new Vector3(posEnergy,1,1);
		
		yield return new WaitForSeconds (2f);
	}
	
	/// <summary>
	/// Shows the loading object and starts the async load of the Game scene; yielding the operation
	/// resumes the coroutine once loading completes.
	/// </summary>
	IEnumerator LoadLevel()
	{
		loading.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync("Game");
		while (async.isDone) {
			loading.SetActive(false);
		}
		yield return async;
	}
	
	IEnumerator LoadMenu()
	{
		loading.SetActive(true);
		AsyncOperation async = Application.LoadLevelAsync("Menu");
		while (async.isDone) {
			loading.SetActive(false);
		}
		yield return async;
	}
	
	IEnumerator healthUp(){
		if(!isPause){
			posHealth += 0.01f * Time.deltaTime;
		}
		
		bearHealth.transform.localScale = new Vector3(posHealth,1,1);
		if (posHealth <= 0) {
			posHealth=0;
			GameOver ();
		}
		yield return new WaitForSeconds (1f);
	}
	
}

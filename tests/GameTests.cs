/*
 * Drives the game the way the command line does: Start resets the saved rank and year and the
 * random generator, sends standard output to a buffer and runs Host.Start from Menu, and Play then
 * runs commands through Host.Run and returns only what they print. Assertions read printed lines,
 * numbers parsed from show, or Engine objects and components directly. Engine, PlayerPrefs and
 * Random are static, so every test goes through Start, and prefs keys other than rank and year
 * keep whatever earlier tests set.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the start's own scenes and commands, from a fresh Menu.
public class GameTests {
	/// <summary>
	/// Holds everything printed since Start; Play empties it first, so its result covers only the
	/// commands just played.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	string Start(int rank = 1, int year = 0) {
		Console.SetOut(output);
		PlayerPrefs.SetInt("playerRank", rank);
		PlayerPrefs.SetInt("year", year);
		// A fresh unseeded generator, undoing any Always left by an earlier test.
		UnityEngine.Random.generator = new System.Random();
		Host.Start();
		return output.ToString();
	}

	// What the commands print.
	string Play(params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (var command in commands) Host.Run(command);
		return output.ToString();
	}

	string Game(int year = 0) {
		Start(1, year);
		// Returns what clicking Play and the first show print.
		return Play("click Play", "show");
	}

	float Shown(string bar) {
		// Plays a show, which empties the output, and reads the first number after the bar's name;
		// with time it reads the time bar's fill.
		return float.Parse(Regex.Match(Play("show"), bar + @" (-?[\d.]+)").Groups[1].Value);
	}

	Vector3 Position(string name) {
		// Reads the three coordinates printed by show name, rounded to two decimals.
		var m = Regex.Match(Play("show " + name), @"\((\S+), (\S+), (\S+)\)");
		return new Vector3(float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value), float.Parse(m.Groups[3].Value));
	}

	static GameObject Named(string name) {
		// Throws when no object has the name, which fails the test.
		return Engine.objects.First(g => g.name == name);
	}

	static int Count(string text, string line) {
		// Counts lines equal to the text as a whole, not lines that merely contain it.
		return text.Split('\n').Count(l => l == line);
	}

	class Always : System.Random {
		readonly int value;
		public Always(int value) { this.value = value; }
		/// <summary>
		/// Every Range call gives the fixed value, whatever its bounds.
		/// </summary>
		public override int Next(int min, int max) { return value; }
	}

	[Fact]
	public void MenuInitsAdsShowsBannerAndPreloadsInterstitial() {
		// The three ad lines must come one right after another, in this order.
		Assert.Contains("ad service init\nad banner AD_SMART_BANNER TOP_CENTER\ninterstitial requested\n", Start());
	}

	[Fact]
	public void FirstPlaySavesRankAndOpensTutorialLaterPlayOpensGame() {
		Start(rank: 0);
		Assert.Contains("scene Tutorial", Play("click Play"));
		// The first Play raised rank 0 to 1, so the next Play opens Game.
		Assert.Equal(1, PlayerPrefs.GetInt("playerRank"));
		Assert.Contains("scene Game", Play("click Menu", "click Play"));
	}

	[Fact]
	public void TutorialButtonOpensTutorial() {
		Start();
		Assert.Contains("scene Tutorial", Play("click tutorial"));
	}

	[Fact]
	public void MoreShowsTheInterstitial() {
		Start();
		Assert.Contains("interstitial shown", Play("click More"));
	}

	[Fact]
	public void RateOpensTheStorePage() {
		Start();
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=", Play("click Rate"));
	}

	[Fact]
	public void TutorialRestartLoadsLevel1AndMenuLoadsMenu() {
		Start();
		Assert.Contains("scene Level1", Play("click tutorial", "click Restart"));
		Start();
		Assert.Contains("scene Menu", Play("click tutorial", "click Menu"));
	}

	[Fact]
	public void GameStartRemovesBannerShowsInterstitialAndTitle() {
		var shown = Game();
		Assert.Contains("ad banner removed", shown);
		Assert.Contains("interstitial requested\ninterstitial shown\nHUD Year 1 - Learn to be Bear\n", shown);
	}

	[Fact]
	public void YearSetupHidesGroupsSetsHungerDrainAndStart() {
		Game(year: 1);
		Assert.EndsWith(" inactive\n", Play("show Human1"));
		Assert.EndsWith(" active\n", Play("show stag1"));
		Assert.Contains("Bear at (206.00, 21.50, 222.00)", Play("show Bear"));
		Play("hit Fruit");
		Assert.InRange(Shown("hunger"), 0.024, 0.026);
		Play("wait 10");
		Assert.InRange(Shown("time"), 0.885, 0.892);
	}

	[Fact]
	public void YearsPastNineCycleByYearModThreeAndShowOnlyTheNumber() {
		Assert.Contains("HUD Year 11\n", Game(year: 10));
		Assert.Contains("Bear at (93.00, 15.00, 139.00)", Play("show Bear"));
		Play("hit Human");
		Assert.InRange(Shown("hunger"), 0.039, 0.041);
	}

	[Fact]
	public void TimeRunsOutAfterOneHurryUp() {
		Game();
		var shown = Play("wait 90", "show");
		Assert.Equal(1, Count(shown, "HUD Hurry Up!"));
		Assert.Equal(1, Count(shown, "HUD Too late"));
		Assert.Contains("end screen Failed. Learn to be a bear!", shown);
	}

	[Fact]
	public void EachTagGivesItsTextSoundHungerOrDamage() {
		Game(year: 7);
		// Each hit takes the first live object of its tag; hit bear reaches bear1, since the host
		// skips the player.
		var shown = Play("hit Fruit", "hit Fish", "hit Human", "hit stag", "hit bee", "hit trap", "hit actionHero", "hit bear");
		foreach (var told in new[] { "HUD +5 Score [Fruit]\nsound eatFruit", "HUD +10 Score [Fish]\nsound painGrowl",
			"HUD +25 Score [Human]\nsound bite", "HUD +15 Score [Stag]\nsound bite", "HUD +50 Score [Honey]\nsound painGrowl",
			"HUD -Trap\nsound painGrowl", "HUD -Guardian Attack,\nHUD +25 Score [Guardian]\nsound painGrowl", "HUD +Bear Found\nsound growl" }) {
			Assert.Contains(told + "\n", shown);
		}
		Assert.InRange(Shown("hunger"), 0.387, 0.389);
		Assert.InRange(Shown("health"), 0.1, 0.103);
		// The blood copies stand at z 1100 and 1200, the rows of Human1 and stag1.
		Assert.Equal(new[] { 1100f, 1200f }, Engine.objects.Where(g => g.name == "Blood(Clone)").Select(g => g.transform.position.z));
	}

	[Fact]
	public void HoneyBringsABeeAttackTenSecondsLaterWhenTheChanceFalls() {
		Game(year: 7);
		UnityEngine.Random.generator = new Always(1);
		// 9.9 s is 495 frames, just short of 10 s; the next 0.2 s crosses it.
		Assert.DoesNotContain("-Bee Attack", Play("hit bee", "wait 9.9"));
		Assert.Contains("HUD -Bee Attack", Play("wait 0.2"));
		Assert.InRange(Shown("health"), 0.79, 0.81);
		UnityEngine.Random.generator = new Always(0);
		// With every roll at 0, no attack follows even past 10 s.
		Assert.DoesNotContain("-Bee Attack", Play("hit bee", "wait 10.5"));
	}

	[Fact]
	public void FullHungerCompletesTheYearSavesTheNextOnceAndNextStartsIt() {
		Game();
		// Seven Human hits, then five seconds for the end screen to appear.
		var shown = Play(Enumerable.Repeat("hit Human", 7).Concat(new[] { "wait 5", "show" }).ToArray());
		Assert.Contains("end screen Level Completed. [btnNext btnMenu]", shown);
		Assert.Equal(1, PlayerPrefs.GetInt("year"));
		shown = Play("click btnNext", "show", "show Human1");
		Assert.Contains("HUD Year 2 - You will miss girls", shown);
		Assert.EndsWith(" inactive\n", shown);
	}

	[Fact]
	public void EmptyHealthFailsTheYearRestartReplaysItMenuLeaves() {
		Game();
		// Three traps empty health and fail the year.
		Assert.Contains("end screen Failed. Learn to be a bear! [btnRestart btnMenu]", Play("hit trap", "hit trap", "hit trap", "show"));
		Assert.Contains("HUD Year 1 - Learn to be Bear", Play("click btnRestart", "show"));
		Assert.Equal(0, PlayerPrefs.GetInt("year"));
		Assert.Contains("scene Menu", Play("hit trap", "hit trap", "hit trap", "click btnMenu"));
	}

	[Fact]
	public void StickMovesTheBearDrainsEnergyRestRestoresItHealthReturns() {
		Game();
		var footStep = Named("Bear").GetComponent<BearController>().footStep;
		Play("hit trap", "stick 0 1", "wait 2");
		Assert.Equal(0.2f, footStep.volume);
		Assert.InRange(Position("Bear").z, 229, 232);
		var tired = Shown("energy");
		Assert.InRange(tired, 0.85, 0.87);
		Play("stick 0 0", "wait 2");
		Assert.Equal(0f, footStep.volume);
		Assert.InRange(Shown("energy") - tired, 0.035, 0.045);
		Assert.InRange(Shown("health"), 0.63, 0.65);
	}

	[Fact]
	public void LowEnergyPushCostsHealthAndSlowsTheBearAndEnergyStaysAtMostOne() {
		Game();
		Play("hit Fruit");
		Assert.Equal(1f, Shown("energy"));
		Play("hit trap", "stick 0 1", "wait 14");
		Assert.Contains("speed 10 6", Play("show"));
		Assert.InRange(Shown("health"), 0.72, 0.735);
	}

	[Fact]
	public void NearHunterStopsShootsEveryTwoSecondsAndDrainsHealthUntilItDies() {
		Game();
		var hunter = Named("actionHero1");
		// Puts the bear 10 units short of actionHero1 at (1030, 12, 1000); in 3 s two attacks are
		// expected.
		Assert.Equal(2, Count(Play("move Bear 1030 12 990", "wait 3"), "HUD -Hunter ATTACK!!"));
		Assert.Equal(2, Engine.objects.Count(g => g.name == "Blood(Clone)"));
		Assert.False(hunter.GetComponent<iTween>().enabled);
		Assert.Equal(1f, hunter.GetComponent<AudioSource>().volume);
		Assert.InRange(Shown("health"), 0.56, 0.59);
		// Far from the hunter again, where its iTween must be on once more.
		Play("move Bear 104 12.5 210");
		Assert.True(hunter.GetComponent<iTween>().enabled);
		Assert.Contains("end screen hidden", Play("move Bear 1030 12 990", "hit actionHero", "wait 3", "show"));
	}

	[Fact]
	public void NearHumanScreamsOnceAndIsGoneFiftyFromItsStart() {
		Game();
		// 1095 is 5 units from Human1 at z 1100; moving Human1 to z 1160 takes it 60 from its
		// start.
		Assert.Equal(1, Count(Play("move Bear 1030 12 1095", "wait 2"), "sound scream"));
		Assert.Equal("no object Human1\n", Play("move Human1 1030 12 1160", "show Human1"));
	}

	[Fact]
	public void InGameRestartReplaysTheYearAndHidesWhenItEnds() {
		Game();
		Assert.Contains("scene Game", Play("click Restart"));
		// Once the year has failed, no active Restart button remains.
		Assert.Contains("no button Restart here", Play("hit trap", "hit trap", "hit trap", "click Restart"));
	}

	[Fact]
	public void KarakterFallsEverFaster() {
		Game();
		var start = Position("karakter").y;
		Play("wait 1");
		var first = Position("karakter").y;
		Play("wait 1");
		// The drop in the second second must exceed the drop in the first.
		Assert.True(first < start && first - Position("karakter").y > start - first);
	}
}

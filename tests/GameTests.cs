/*
 * Plays the example scenes through Scenes and Engine in xUnit facts, checking what the scripts
 * leave in objects, labels and PlayerPrefs. Time moves only in whole frames of 0.02 s, through
 * Scenes.Wait, Engine.Frame and the helpers. Run, Place, Shoot and HitPlayer each advance frames
 * themselves, so asserts after them see the state after those frames' Awake, Start and triggers.
 * PlayerPrefs keeps its values from one fact to the next, so facts set the keys they depend on
 * before loading.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine's scene and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played as a player would, in the example's own scenes.</summary>
public class GameTests {
	public GameTests() {
		// Levels is a static dictionary, so registering again only overwrites keys 0 and 1.
		Scenes.Register();
	}

	static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static List<GameObject> Tagged(string tag) => Engine.Live.Where(g => g.tag == tag).ToList();

	/// <summary>Loads the game scene and waits until the start image has filled.</summary>
	static Player Run(int shop = 1) {
		// Shop1 chooses the start sprite; Load runs two frames and 3.1 s adds 155 more, just past
		// the start image's fill.
		PlayerPrefs.SetInt("Shop1", shop);
		Scenes.Load(1);
		Scenes.Wait(3.1f);
		return Find<Player>("Player");
	}

	static GameObject Place(GameObject prefab, float x, float y) {
		var g = (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		// The frame after Instantiate gives the clone its Awake and Start, which it only gets once
		// Frame sees it live.
		Engine.Frame();
		return g;
	}

	/// <summary>Taps at the target, then plays until the shot is gone.</summary>
	static void Shoot(GameObject target) {
		Input.Touch(target.transform.position.x, target.transform.position.y);
		// Input.down is cleared after Update, so the touch counts for this one frame; frames then
		// run until no Finish-tagged shot is live.
		Engine.Frame();
		while (Tagged("Finish").Count > 0) Engine.Frame();
	}

	/// <summary>An enemy of the first kind flies into the player.</summary>
	static void HitPlayer() {
		// bots[0] is Bot1, with hp 1, placed 1.2 above the player at the origin; 0.3 s is 15
		// frames.
		Place(Find<Spawns>("Spawns").bots[0], 0, 1.2f);
		Scenes.Wait(0.3f);
	}

	[Fact]
	public void MenuShowsCoinsAndRecordAndTheStarPanelOnlyAtTheFourthOpening() {
		PlayerPrefs.SetInt("Coin", 7);
		PlayerPrefs.SetInt("Score", 42);
		PlayerPrefs.SetInt("Start", 2);
		Scenes.Load(0);
		Assert.Equal("7", Find<Text>("Coins").text);
		Assert.Equal("RECORD points: 42", Find<Text>("Record").text);
		Assert.Null(GameObject.Find("Star"));
		Scenes.Load(0);
		Assert.NotNull(GameObject.Find("Star"));
		Find<GameMenu>("GameMenu").ExitStar();
		Assert.Null(GameObject.Find("Star"));
		Scenes.Load(0);
		Assert.Null(GameObject.Find("Star"));
		Assert.Equal(60, PlayerPrefs.GetInt("Start", 0));
	}

	[Fact]
	public void ShopSellsAStartImageOnlyForEnoughCoins() {
		PlayerPrefs.SetInt("Coin", 25);
		PlayerPrefs.SetInt("Shop1", 1);
		Scenes.Load(0);
		var menu = Find<GameMenu>("GameMenu");
		menu.ShowShop();
		Assert.Null(GameObject.Find("Menu"));
		Assert.Equal("25", Find<Text>("Shop").text);
		var shop = Find<ShopCreate>("Shop");
		// Buy(3) costs price[2] = 20 of 25 coins, leaving 5 and storing 3 in Shop1; Buy(2) then
		// needs 10, more than 5, so nothing changes.
		shop.Buy(3);
		Assert.Equal((5, 3, "5"), (PlayerPrefs.GetInt("Coin", 0), PlayerPrefs.GetInt("Shop1", 0), Find<Text>("Shop").text));
		shop.Buy(2);
		Assert.Equal((5, 3, "5"), (PlayerPrefs.GetInt("Coin", 0), PlayerPrefs.GetInt("Shop1", 0), Find<Text>("Shop").text));
		menu.ExitShop();
		Assert.NotNull(GameObject.Find("Menu"));
		Assert.Null(GameObject.Find("Shop"));
	}

	[Fact]
	public void PlaySpinsTheLogoAndLoadsTheGame() {
		Scenes.Load(0);
		Assert.Equal(0.5f, Find<Transform>("Logo").eulerAngles.z);
		Find<PlayAni>("Play").Kilck();
		Engine.Frame();
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void StartImageFillsInThreeSecondsWithTheBoughtSprite() {
		PlayerPrefs.SetInt("Shop1", 2);
		Scenes.Load(1);
		var p = Find<Player>("Player");
		var image = Find<Image>("StartImage");
		Assert.Equal("Start2", image.sprite.name);
		// With Load's 2 frames, 2.9 s makes 147 frames and 0.2 s more makes 157, so gamee must
		// switch between the two waits.
		Scenes.Wait(2.9f);
		Assert.False(p.gamee);
		Scenes.Wait(0.2f);
		Assert.True(p.gamee);
		Assert.Equal(1, image.fillAmount);
		Assert.Equal(0, image.transform.eulerAngles.z);
		// Run reloads the scene with Shop1 set to 4, so the Player and image checked next are
		// fresh ones.
		Run(4);
		Assert.Equal("Start3", Find<Image>("StartImage").sprite.name);
		Assert.NotEqual(0, Find<Transform>("StartImage").eulerAngles.z);
	}

	[Fact]
	public void PointsComeAfterTenSecondsThenEach1point2AndRaiseTheLevel() {
		PlayerPrefs.SetInt("Score", 1);
		var p = Run();
		// Run took 3.1 s plus 2 frames, so 6.8 s more reaches about 9.9 s with no points yet, and
		// 0.2 s more passes 10 s.
		Scenes.Wait(6.8f);
		Assert.Equal(0, p.timelvl);
		Scenes.Wait(0.2f);
		Assert.Equal("points: 1", Find<Text>("Points").text);
		// The record of 1 set above is matched by 1 point and overtaken by 2.
		Assert.Equal(1, PlayerPrefs.GetInt("Score", 0));
		Scenes.Wait(1.2f);
		Assert.Equal(2, p.timelvl);
		Assert.Equal(2, PlayerPrefs.GetInt("Score", 0));
		// timelvl is set straight to 215 to jump ahead; the next 1.2 s tick shows the level and
		// the spawner pace that go with it.
		p.timelvl = 215;
		Scenes.Wait(1.2f);
		var s = Find<Spawns>("Spawns");
		Assert.Equal("level: 8 /50", Find<Text>("Level").text);
		Assert.Equal((5.1f, false, 3, 1), (s.speead, s.randombot, s.kolBot, s.Razbot));
	}

	[Fact]
	public void WavesComeAtTheLevelsPaceAndCountWithACoinEachThirdWave() {
		var p = Run();
		// 3.1 s plus 4.3 s is 7.4 s after loading with no wave yet; 0.2 s more brings the first, a
		// single Bot1.
		Scenes.Wait(4.3f);
		Assert.Empty(Tagged("Bot"));
		Scenes.Wait(0.2f);
		Assert.Equal("Bot1(Clone)", Tagged("Bot").Single().name);
		Assert.Empty(Tagged("Coin"));
		p.timelvl = 215;
		Scenes.Wait(5.2f);
		var wave = Tagged("Bot");
		Assert.Equal(3, wave.Count);
		Assert.All(wave, g => Assert.Equal("Bot2(Clone)", g.name));
		// Spawn spreads x up to 3 to either side of the spawner at x 0; the bounds allow 0.1 of
		// slack.
		Assert.All(wave, g => Assert.InRange(g.transform.position.x, -3.1f, 3.1f));
		Assert.Empty(Tagged("Coin"));
		Scenes.Wait(5.1f);
		Assert.Equal(3, Tagged("Bot").Count);
		// The wave counter reaches 3 here, and every third wave adds a coin.
		Assert.Single(Tagged("Coin"));
	}

	[Fact]
	public void ATapShootsFromThePlayerToThePointOnlyWhileTheRunIsOn() {
		Scenes.Load(1);
		// Without the wait the run is not on yet, so Spawns returns before reading the tap.
		Input.Touch(2, 3);
		Engine.Frame();
		Assert.Empty(Tagged("Finish"));
		Run();
		Input.Touch(2, 3);
		Engine.Frame();
		var shot = Tagged("Finish").Single();
		Assert.Equal(new Vector3(0, 0, 0), shot.transform.position);
		Scenes.Wait(0.6f);
		// From (0, 0) to (2, 3) is about 3.61 units, covered within 0.6 s, which is 30 frames.
		Assert.Equal(new Vector3(2, 3, 0), shot.transform.position);
		Scenes.Wait(2.3f);
		Assert.NotEmpty(Tagged("Finish"));
		Scenes.Wait(0.2f);
		Assert.Empty(Tagged("Finish"));
	}

	[Fact]
	public void AnEnemyLosesHpPerHitAndExplodesAtTheHitAfterZero() {
		PlayerPrefs.SetInt("Pull", 1);
		Run();
		// bots[2] is Bot3, with hp 3; with Pull 1 each hit takes 1, so fillAmount goes 2/3, 1/3,
		// 0.
		var bot = Place(Find<Spawns>("Spawns").bots[2], 0, 5);
		var b = bot.GetComponent<Bot>();
		for (int hp = 2; hp >= 0; hp--) {
			Shoot(bot);
			Assert.Equal(hp, b.hp);
			Assert.Equal(hp / 3f, b.imhp.fillAmount, 3);
		}
		// The fourth hit, at hp 0, removes the enemy and leaves a Boom clone.
		Shoot(bot);
		Assert.Empty(Tagged("Bot"));
		var boom = GameObject.Find("Boom(Clone)");
		Scenes.Wait(1);
		// An alpha between 1 and 199 a second later shows the explosion fading; one more second
		// removes it.
		Assert.InRange(boom.GetComponent<Image>().color.a, 1, 199);
		Scenes.Wait(1);
		Assert.Null(GameObject.Find("Boom(Clone)"));
		// Damage 2 takes hp 3 past 0 (3, 1, -1); the next hit still explodes it.
		PlayerPrefs.SetInt("Pull", 2);
		Run();
		bot = Place(Find<Spawns>("Spawns").bots[2], 0, 5);
		for (int hit = 1; hit <= 3; hit++) Shoot(bot);
		Assert.Empty(Tagged("Bot"));
		// Pull is reset because PlayerPrefs would carry 2 into later facts.
		PlayerPrefs.SetInt("Pull", 1);
	}

	[Fact]
	public void TheThirdHitCollectsACoin() {
		PlayerPrefs.SetInt("Coin", 4);
		Run();
		// Shoot waits until each shot is gone, so every hit lands before the next tap.
		var coin = Place(Find<Spawns>("Spawns").coin, 0, 4);
		Shoot(coin);
		Shoot(coin);
		Assert.Equal(0, coin.GetComponent<CoinRan>().imhp.fillAmount);
		Assert.NotEmpty(Tagged("Coin"));
		Shoot(coin);
		Assert.Empty(Tagged("Coin"));
		Assert.NotNull(GameObject.Find("Boom(Clone)"));
		// 4 coins were preset, and the one collected makes 5.
		Assert.Equal(5, PlayerPrefs.GetInt("Coin", 0));
	}

	[Fact]
	public void EachHitGrowsThePlayerUntilTheRunEnds() {
		PlayerPrefs.SetInt("KolRec1", 4);
		var p = Run();
		var s = Find<Spawns>("Spawns");
		for (int hit = 1; hit <= 5; hit++) {
			HitPlayer();
			// Scale grows 0.2 per hit, e.g. 1.4 after hit 2 and 2.0 after hit 5, checked to three
			// decimals.
			Assert.Equal(1 + 0.2f * hit, p.transform.localScale.x, 3);
		}
		Assert.False(p.go1);
		Place(s.bots[1], 2, 5);
		Place(s.bots[2], -2, 5);
		// These enemies and the coin sit away from the player, so the asserts after game over show
		// they were cleared and not hit.
		Place(s.coin, 0, 5);
		while (!p.go1) HitPlayer();
		// KolRec1 was 4 and is counted once more when this run ends.
		Assert.Equal(5, PlayerPrefs.GetInt("KolRec1", 0));
		Assert.NotNull(GameObject.Find("GameVo"));
		Scenes.Wait(1.5f);
		Assert.Equal(new Vector3(0, 0, 0), Find<Transform>("GameOver").position);
		Assert.Empty(Tagged("Bot"));
		Assert.Empty(Tagged("Coin"));
	}

	[Fact]
	public void GameOverBeginGoesOnWithTheRunAndHomeLoadsTheMenu() {
		var p = Run();
		while (!p.go1) HitPlayer();
		Scenes.Wait(1.5f);
		// Points are noted before Begin, so the later check shows the run went on counting.
		int points = p.timelvl;
		var over = Find<GameOver>("GameOver");
		over.Begin();
		Scenes.Wait(4);
		Assert.False(p.go);
		Assert.Equal(1, p.transform.localScale.x);
		Assert.Null(GameObject.Find("GameVo"));
		Assert.Equal(-12, over.transform.position.y);
		Assert.True(p.timelvl > points);
		over.Home();
		// One frame lets the level asked for by Home load at the end of Frame.
		Engine.Frame();
		Assert.NotNull(GameObject.Find("GameMenu"));
	}

	[Fact]
	public void PauseFreezesEnemiesAndPointsAndShowsThePausePanel() {
		PlayerPrefs.SetInt("KolRec2", 0);
		PlayerPrefs.SetInt("Coin", 3);
		PlayerPrefs.SetInt("Score", 9);
		var p = Run();
		var bot = Place(Find<Spawns>("Spawns").bots[2], 0, 5);
		// The pause comes right after the start, so 8 s later timelvl is still 0 and the tap makes
		// no shot.
		p.PauzeOn();
		var at = bot.transform.position;
		Scenes.Wait(8);
		Input.Touch(2, 3);
		Engine.Frame();
		Assert.Empty(Tagged("Finish"));
		Assert.Equal(at, bot.transform.position);
		Assert.False(bot.GetComponent<Bot>().tr.enabled);
		Assert.Equal(0, p.timelvl);
		// KolRec2 was 0, so this single pause is counted once.
		Assert.Equal(1, PlayerPrefs.GetInt("KolRec2", 0));
		Assert.Equal(0, Find<Transform>("Pause").position.y);
		Assert.Equal(("3", "Now points: 0", "RECORD points: 9"), (Find<Text>("PauseCoins").text, Find<Text>("PauseNow").text, Find<Text>("PauseRecord").text));
		Find<PauzeMenu>("Pause").Begin();
		Scenes.Wait(1);
		Assert.NotEqual(at, bot.transform.position);
		Assert.True(bot.GetComponent<Bot>().tr.enabled);
		Assert.Equal(12, Find<Transform>("Pause").position.y);
	}

	[Fact]
	public void ButtonClickRecoloursTheImageAndTheText() {
		Scenes.Load(0);
		var teal = new Color32(0, 124, 117, 230);
		var grey = new Color32(50, 50, 50, 230);
		Find<ButtonClick>("PlayButton").B1();
		Assert.Equal(teal, Find<Image>("PlayButton").color);
		Find<ButtonClick>("PlayButton").B2();
		Assert.Equal(grey, Find<Image>("PlayButton").color);
		Find<ButtonClick>("PlayLabel").B12();
		Assert.Equal(teal, Find<Text>("PlayLabel").color);
		Find<ButtonClick>("PlayLabel").B22();
		Assert.Equal(grey, Find<Text>("PlayLabel").color);
	}
}

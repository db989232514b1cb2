/*
 * Registers code-built scene builders for levels 0 and 1 in Engine.Levels, and gives callers three
 * ways to drive play: loading a level, running frames for a span of time, and calling a public
 * method by name as a button would. Load only sets the pending level. Engine.Frame swaps scenes at
 * the end of a frame by clearing the scene and calling the builder, so the second frame is the
 * first to run Awake and Start on the new objects. The builders wire each script's fields to
 * objects made with Make and Label. Objects meant for Instantiate become prefabs through
 * Engine.Prefab, which takes them out of the scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity plays from its scene files: the menu (0) and the game (1) built in
/// code, and what a button press or a span of play does.
/// </summary>
public static class Scenes {
	public static void Register() {
		// Register must run before any Load, because Frame looks up Levels[n] and a missing key
		// throws KeyNotFoundException.
		Engine.Levels[0] = Menu;
		Engine.Levels[1] = Game;
	}

	public static void Load(int level) {
		Application.LoadLevel(level);
		Engine.Frame();
		Engine.Frame();
	}

	public static void Wait(float seconds) {
		// The frame count is rounded from the fixed 0.02 s step: 3.1 s gives 155 frames, 0.3 s
		// gives 15, and a span under 0.01 s runs none.
		for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Engine.Frame();
	}

	/// <summary>What a button does: calls a method of the script on the active object named.</summary>
	public static void Call(string name, string method, params object[] args) {
		// GetComponent returns the first MonoBehaviour on the object, so the named object should
		// carry only the one script that gets called.
		var script = GameObject.Find(name).GetComponent<MonoBehaviour>();
		// Only public methods are searched, and Single throws when no method, or more than one,
		// has this name and argument count.
		script.GetType().GetMethods().Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(script, args);
	}

	static void Menu() {
		var gm = new GameObject("GameMenu").AddComponent<GameMenu>();
		gm.menu = Make("Menu", 0, 0);
		// Labels parented to the menu object stop being live once the menu is deactivated, because
		// liveness follows the parent chain.
		gm.coin = Label("Coins", -2, 4, gm.menu);
		gm.recordsour = Label("Record", 0, 3, gm.menu);
		Make("Play", 0, 0, gm.menu).AddComponent<PlayAni>().a = Make("Logo", 0, 1, gm.menu);
		var button = Make("PlayButton", 0, -1, gm.menu);
		button.AddComponent<Image>();
		button.AddComponent<ButtonClick>().a = button;
		var label = Label("PlayLabel", 0, -1, gm.menu).gameObject;
		label.AddComponent<ButtonClick>().a = label;
		gm.shop = Make("Shop", 0, 0);
		gm.SC = gm.shop.AddComponent<ShopCreate>();
		gm.SC.coin = gm.shop.AddComponent<Text>();
		gm.SC.price = new[] { 0, 10, 20, 30 };
		// The shop and star start inactive, so GameObject.Find cannot see them until something
		// activates them.
		gm.shop.SetActive(false);
		gm.star = Make("Star", 0, 0);
		gm.star.SetActive(false);
	}

	static void Game() {
		var player = Make("Player", 0, 0);
		player.tag = "Player";
		player.AddComponent<Collider2D>();
		var p = player.AddComponent<Player>();
		p.backgr = Make("Background", 0, 0);
		var pause = Make("Pause", 0, 12).AddComponent<PauzeMenu>();
		pause.coin = Label("PauseCoins", -2, 13, null);
		pause.nowsour = Label("PauseNow", 0, 12, null);
		pause.recordsour = Label("PauseRecord", 0, 11, null);
		p.pauzegm = pause.gameObject;
		var over = Make("GameOver", 0, -12).AddComponent<GameOver>();
		over.player = player;
		over.nowsour = Label("GameOverNow", 0, -12, null);
		over.recordsour = Label("GameOverRecord", 0, -13, null);
		p.gamegm = over.gameObject;
		p.gamevo = Make("GameVo", 0, 0);
		p.gamevo.SetActive(false);
		p.startimage = Make("StartImage", 0, 0).AddComponent<Image>();
		p.sp = new[] { new Sprite { name = "Start1" }, new Sprite { name = "Start2" }, new Sprite { name = "Start3" } };
		p.Sour = Label("Points", -2, 5, null);
		p.lvls = Label("Level", 2, 5, null);
		var spawns = Make("Spawns", 0, 6).AddComponent<Spawns>();
		// Prefab takes Boom out of the scene, so it never gets frames itself; only its clones made
		// by Instantiate do.
		var boom = Engine.Prefab(new GameObject("Boom"));
		boom.AddComponent<Image>();
		boom.AddComponent<Boom>();
		spawns.bots = new[] { Enemy("Bot1", 1, boom), Enemy("Bot2", 2, boom), Enemy("Bot3", 3, boom) };
		spawns.coin = Engine.Prefab(new GameObject("Coin") { tag = "Coin" });
		var coin = spawns.coin.AddComponent<CoinRan>();
		coin.coin = spawns.coin;
		coin.imhp = spawns.coin.AddComponent<Image>();
		coin.coinkill = boom;
		// These radii replace the default 0.5; a trigger fires when both the x and y gaps are
		// below the two radii added together.
		spawns.coin.AddComponent<Collider2D>().radius = 0.4f;
		spawns.boo = Engine.Prefab(new GameObject("Shot") { tag = "Finish" });
		spawns.boo.AddComponent<Booee>();
		spawns.boo.AddComponent<DestrouObj>();
		spawns.boo.AddComponent<Collider2D>().radius = 0.2f;
	}

	static GameObject Enemy(string name, int hp, GameObject boom) {
		var g = Engine.Prefab(new GameObject(name) { tag = "Bot" });
		var bot = g.AddComponent<Bot>();
		bot.hp = hp;
		// otnimi is the reciprocal of hp, so hp 3 gives about 0.333.
		bot.otnimi = 1f / hp;
		bot.bot = g;
		bot.imhp = g.AddComponent<Image>();
		bot.tr = g.AddComponent<TrailRenderer>();
		bot.kills = new[] { boom };
		g.AddComponent<Collider2D>().radius = 0.4f;
		return g;
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		// With no parent, null is passed and the object stays at the top level.
		g.transform.SetParent(parent?.transform, false);
		return g;
	}

	static Text Label(string name, float x, float y, GameObject parent) {
		return Make(name, x, y, parent).AddComponent<Text>();
	}
}

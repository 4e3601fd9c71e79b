/*
 * Builds the main menu and then a level in code, runs frames through Engine.Step, and plays them
 * through as a player would: Play, level 1, the brief, Start, then four hits on each of four
 * trees. It prints what is shown after each stage. Engine.Step between the calls is what lets
 * Awake, Start, Update and waiting coroutines run. Application.LoadLevel destroys every object and
 * builds nothing, so Main reads Application.loadedLevel and builds that scene itself. PlayerPrefs
 * stays in memory across scenes, so the rebuilt menu sees the LevelsUnlocked value the level left.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: builds scene 0 (the main menu) and a level scene in code, as the editor's
/// scenes would, runs frames, and clicks and chops through level 1 as a player would.
/// </summary>
public static class Program
{
	/// <summary>
	/// Makes a named object in the given active state; a null parent leaves it at the root.
	/// </summary>
	static GameObject Make(string name, bool active = true, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		go.transform.parent = parent?.transform;
		return go;
	}

	public static MainMenuController BuildMenu()
	{
		var menu = Make("MainMenu").AddComponent<MainMenuController>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.MainPanel = Make("MainPanel", false);
		menu.LevelSelectionPanel = Make("LevelSelectionPanel", false);
		menu.LevelsButton = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			menu.LevelsButton[i] = Make("Level" + (i + 1), true, menu.LevelSelectionPanel);
			// All eight buttons start not interactable, so the count printed after the first
			// frames shows only what the menu itself turned on.
			menu.LevelsButton[i].AddComponent<Button>().interactable = false;
		}
		menu.LoadingSplash = Make("LoadingSplash");
		menu.LockSprites = new GameObject[0];
		menu.aaaag = Make("aaaag", false);
		return menu;
	}

	public static UIController BuildLevel()
	{
		var ui = Make("UIController").AddComponent<UIController>();
		ui.gameObject.AddComponent<AudioSource>();
		ui.adsManager = Make("AdsManager").AddComponent<adsmanager>();
		ui.InGameUI = Make("InGameUI", false);
		ui.PausePanel = Make("PausePanel", false);
		ui.LevelCompleteP = Make("LevelCompletePanel", false);
		ui.LevelFailedP = Make("LevelFailedPanel", false);
		ui.briefPanel = Make("BriefPanel");
		ui.levelStartPanel = Make("LevelStartPanel");
		ui.loading = Make("LoadingPanel", false);

		var camera = Make("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<AudioListener>();
		var player = Make("Player");
		player.tag = "Player";
		player.AddComponent<Collider>();

		var gameManager = ui.gameManager = Make("GameManager").AddComponent<GameManager>();
		gameManager.uiController = ui;
		// The arrow is parented to the player, but in the stub a child keeps its own position, so
		// the arrow stays at the origin.
		gameManager.arrow = Make("Arrow", true, player).AddComponent<LookAt>();
		gameManager.arrow.targets = new Transform[4];
		var woodPopup = Make("WoodPopup", false);
		var woodText = woodPopup.AddComponent<Text>();
		// A prefab: active itself, but kept out of play under an inactive holder.
		var brokenTree = Make("BrokenTree", true, Make("Prefabs", false));
		for (int i = 0; i < 4; i++)
		{
			var tree = Make("Tree" + (i + 1)).AddComponent<TreeScript>();
			// The trees stand in a row at x = -15, -5, 5 and 15, all at z = 20, and the arrow's
			// targets follow this order.
			tree.transform.position = new Vector3(10 * i - 15, 0, 20);
			tree.gameManager = gameManager;
			tree.brokenTreeObject = brokenTree;
			tree.treeCutSound = new AudioClip { name = "TreeCut" };
			tree.woodPoppup = woodPopup;
			tree.woodText = woodText;
			gameManager.arrow.targets[i] = tree.transform;
		}
		return ui;
	}

	static void Show(string what) => Console.WriteLine("> " + what);

	static void Main()
	{
		Show("Scene 0, the main menu");
		var menu = BuildMenu();
		// 4.1 seconds is 205 frames of 0.02 s.
		Engine.Step(4.1f);
		Show($"splash shown: {menu.LoadingSplash.activeSelf}, main panel shown: {menu.MainPanel.activeSelf}, usable levels: {menu.LevelsButton.Count(b => b.GetComponent<Button>().interactable)}");
		menu.Play();
		Show($"Play clicked; level selection shown: {menu.LevelSelectionPanel.activeSelf}");
		menu.LoadParticularLevel(1);
		Engine.Step(1f);

		Show($"Scene {Application.loadedLevel}, a level");
		var ui = BuildLevel();
		Engine.Step(0.1f);
		Show($"brief shown: {ui.briefPanel.activeSelf}, timeScale: {Time.timeScale}");
		ui.HintOk();
		ui.StartLevel();
		Show($"OK and Start clicked; in-game UI shown: {ui.InGameUI.activeSelf}, timeScale: {Time.timeScale}");
		foreach (var target in ui.gameManager.arrow.targets)
		{
			var tree = target.GetComponent<TreeScript>();
			// Four hits break a tree, as the tests check. The half-second step after them lets the
			// frame-driven parts run before the line is printed.
			for (int hit = 0; hit < 4; hit++)
				tree.DamageTree();
			Engine.Step(0.5f);
			Show($"{tree.gameObject.name} chopped: wood {tree.woodText.text}, arrow on target {ui.gameManager.arrow.currentTarget + 1}");
		}
		// Two more seconds, 100 frames, cover the 2 second delay that TreeScript passes to
		// GameManager.LevelComplete before the level complete panel is shown.
		Engine.Step(2f);
		Show($"level complete shown: {ui.LevelCompleteP.activeSelf}, LevelsUnlocked: {PlayerPrefs.GetInt("LevelsUnlocked")}");
		ui.BackToMM();

		Show($"Scene {Application.loadedLevel}, the main menu again");
		// The menu is built again because loading a scene destroyed every object, the first menu
		// included.
		menu = BuildMenu();
		Engine.Step(4.1f);
		Show($"level 2 usable: {menu.LevelsButton[1].GetComponent<Button>().interactable}");
	}
}

/*
 * Builds the main menu with Host.Menu and steps Engine time to check the splash hold, which level
 * buttons are usable for the saved LevelsUnlocked value, the panel swaps, the store links and the
 * delayed level load. Sounds, ad calls and opened links are checked as console text captured by
 * Host.Log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// Index i holds the interactable flag of the button for level i + 1, in LevelsButton order.
	/// </summary>
	static bool[] Usable(MainMenuController menu) => menu.LevelsButton.Select(b => b.GetComponent<Button>().interactable).ToArray();

	[Fact]
	public void Splash_holds_four_seconds_then_shows_the_main_panel_asks_for_ads_and_polls_Chartboost()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		// Time is stopped beforehand, yet the splash still ends on schedule.
		Time.timeScale = 0;
		var menu = Host.Menu();
		Engine.Step(3.9f);
		Assert.True(menu.LoadingSplash.activeSelf);
		Assert.False(menu.MainPanel.activeSelf);

		string log = Host.Log(() => Engine.Step(0.2f));
		Assert.False(menu.LoadingSplash.activeSelf);
		Assert.True(menu.aaaag.activeSelf);
		Assert.True(menu.MainPanel.activeSelf);
		// With 3 levels unlocked, the first three buttons are usable.
		Assert.Equal(new[] { true, true, true, false, false, false, false, false }, Usable(menu));
		Assert.Contains("MainMenu plays its sound", log);
		Assert.Contains("AlternateAdCall: interstitial asked at MainMenu", log);

		// 0.1 s after the splash ends, the interstitial is cached but not shown.
		log = Host.Log(() => Engine.Step(0.1f));
		Assert.Contains("Chartboost: interstitial cached", log);
		Assert.DoesNotContain("shown", log);
		log = Host.Log(() => Engine.Step(2f));
		// Within the next 2 s exactly one line mentions Chartboost, and it is the one for the
		// show.
		Assert.Single(log.Split('\n'), line => line.Contains("Chartboost"));
		Assert.Contains("Chartboost: interstitial shown", log);
	}

	[Fact]
	public void Only_the_first_level_is_usable_when_nothing_is_saved()
	{
		// With nothing saved, level 1 is the only usable one.
		PlayerPrefs.DeleteAll();
		var menu = Host.Menu();
		Engine.Step(0.02f);
		Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Usable(menu));
	}

	[Fact]
	public void Play_and_back_swap_the_panels_and_the_play_button_asks_for_an_ad()
	{
		var menu = Host.Menu();
		Engine.Step(0.02f);
		menu.Play();
		Assert.True(menu.LevelSelectionPanel.activeSelf);
		Assert.False(menu.MainPanel.activeSelf);
		menu.BackToMainPanel();
		Assert.False(menu.LevelSelectionPanel.activeSelf);
		Assert.True(menu.MainPanel.activeSelf);
		Assert.Contains("AlternateAdCall: interstitial asked at LevelSelection", Host.Log(menu.PlayButtonAdCall));
	}

	[Fact]
	public void More_and_Rate_open_the_store()
	{
		var menu = Host.Menu();
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", Host.Log(menu.More));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.survival.island.escape.jailbreak", Host.Log(menu.Rate));
	}

	[Fact]
	public void A_level_loads_one_second_after_its_button()
	{
		var menu = Host.Menu();
		Engine.Step(0.02f);
		menu.LoadingSplash.SetActive(false);
		menu.MainPanel.SetActive(true);
		menu.LevelSelectionPanel.SetActive(true);
		// The main panel hides at once; scene 3 loads only once a full second has passed, so at
		// 0.9 s scene 0 remains and the splash is still hidden.
		menu.LoadParticularLevel(3);
		Assert.False(menu.MainPanel.activeSelf);
		Engine.Step(0.9f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(menu.LoadingSplash.activeSelf);
		Engine.Step(0.2f);
		Assert.True(menu.LoadingSplash.activeSelf);
		Assert.False(menu.LevelSelectionPanel.activeSelf);
		Assert.Equal(3, Application.loadedLevel);
		// Loading the scene destroyed the menu controller.
		Assert.False(menu);
	}
}

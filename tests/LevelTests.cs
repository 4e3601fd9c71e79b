/*
 * Drives level scenes built by Host.Level, which loads the scene, builds it and runs one 0.02 s
 * frame, so every test starts with the UI paused. Each test calls UIController or its ads manager,
 * then checks Time.timeScale, which panels are active, PlayerPrefs values and the console text
 * captured by Host.Log. Delays are checked by stepping Engine time to just before and just after
 * the deadline. The engine's state is static and carries over between tests, which is why they run
 * one at a time.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class LevelTests
{
	[Fact]
	public void The_level_waits_paused_for_the_brief_and_the_start()
	{
		var ui = Host.Level();
		// The first frame has already run and left time stopped until StartLevel.
		Assert.Equal(0, Time.timeScale);
		ui.HintOk();
		Assert.False(ui.briefPanel.activeSelf);
		// The start sound shows up only as console text, so the call runs inside Host.Log.
		Assert.Contains("UIController plays its sound", Host.Log(ui.StartLevel));
		Assert.Equal(1, Time.timeScale);
		Assert.True(ui.InGameUI.activeSelf);
		Assert.False(ui.levelStartPanel.activeSelf);
		Assert.False(ui.PausePanel.activeSelf);
	}

	[Fact]
	public void Pause_mutes_and_shows_the_loaded_interstitial_and_resume_undoes_all_but_the_ad()
	{
		var ui = Host.Level();
		ui.StartLevel();
		var listener = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>();
		// The pause shows the interstitial that was loaded during setup, and the log must carry no
		// failure message.
		string log = Host.Log(ui.PauseGame);
		Assert.Equal(0, Time.timeScale);
		Assert.False(listener.enabled);
		Assert.False(ui.InGameUI.activeSelf);
		Assert.True(ui.PausePanel.activeSelf);
		Assert.Contains("AdMob: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", log);
		Assert.DoesNotContain("AdFail", log);

		// Resuming restores time, audio and the in-game UI without any ad output.
		Assert.DoesNotContain("AdMob", Host.Log(ui.ResumeGame));
		Assert.Equal(1, Time.timeScale);
		Assert.True(listener.enabled);
		Assert.True(ui.InGameUI.activeSelf);
		Assert.False(ui.PausePanel.activeSelf);
		// The pause asked for a new interstitial, so the next pause has one.
		Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", Host.Log(ui.PauseGame));
	}

	[Fact]
	public void Restart_menu_and_next_level_load_their_scenes_at_normal_speed()
	{
		var ui = Host.Level(4);
		ui.Restart();
		Assert.True(ui.loading.activeSelf);
		// The scene load destroys the old controller, so Unity's bool conversion of it turns
		// false.
		Assert.False(ui);
		Assert.Equal(4, Application.loadedLevel);
		// Time runs at normal speed again even though the level had been paused.
		Assert.Equal(1, Time.timeScale);

		Host.Level(4).LoadNextLevel();
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		// Scene 8 has no next level and wraps to scene 0, the menu.
		Host.Level(8).LoadNextLevel();
		Assert.Equal(0, Application.loadedLevel);
		Host.Level(5).BackToMM();
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Level_complete_after_its_delay_unlocks_the_next_level_but_never_lowers_progress()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 1);
		var ui = Host.Level(1);
		ui.StartLevel();
		// The coroutine's argument is its delay: 2 s. The ended flag is set at once, before the
		// delay runs out.
		ui.gameManager.StartCoroutine("LevelComplete", 2f);
		Assert.True(ui.gameManager.ended);
		// After 1.9 s the panel is still hidden; after another 0.2 s, 2.1 s in total, the 2 s
		// delay has passed.
		Engine.Step(1.9f);
		Assert.False(ui.LevelCompleteP.activeSelf);
		string log = Host.Log(() => Engine.Step(0.2f));
		Assert.True(ui.LevelCompleteP.activeSelf);
		Assert.False(ui.InGameUI.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Unity Ads: ad shown", log);
		// Completing level 1 with 1 unlocked raises progress to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));

		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		// Level 3 with 5 unlocked leaves 5, and level 8 with 8 unlocked leaves 8, so the value
		// never drops or runs past the last level.
		Host.Level(3).LevelComlete();
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
		PlayerPrefs.SetInt("LevelsUnlocked", 8);
		Host.Level(8).LevelComlete();
		Assert.Equal(8, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void Level_failed_shows_its_panel_stops_time_and_shows_an_ad()
	{
		var ui = Host.Level();
		ui.StartLevel();
		// No ad is ready at the moment of failure.
		Assert.DoesNotContain("Unity Ads: ad shown", Host.Log(ui.LevelFailed));
		Assert.True(ui.LevelFailedP.activeSelf);
		Assert.False(ui.InGameUI.activeSelf);
		Assert.Equal(0, Time.timeScale);

		// The ad that was not ready is polled for while time stands still, shown once, and the
		// panel's buttons stay.
		Assert.Contains("Unity Ads: ad shown", Host.Log(() => Engine.Step(1.5f)));
		// Stepping on for another 2 s shows no second ad.
		Assert.DoesNotContain("Unity Ads: ad shown", Host.Log(() => Engine.Step(2f)));
		Assert.True(ui.gameObject);
	}

	[Fact]
	public void Hints_stop_time_while_shown_and_objects_toggle()
	{
		var ui = Host.Level();
		ui.StartLevel();
		// The hint panel starts inactive so the show call is seen turning it on.
		var panel = Host.Make("LockpickHint", false);
		ui.ShowLockpickHint(panel);
		Assert.Equal(0, Time.timeScale);
		Assert.True(panel.activeSelf);
		ui.LockpickHintOK(panel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(panel.activeSelf);
		ui.EnableGameobject(panel);
		Assert.True(panel.activeSelf);
		ui.DisableGameobject(panel);
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void Entering_the_car_enables_its_scripts_and_swaps_its_children()
	{
		var ui = Host.Level();
		// The car is built by hand: a disabled CarController, an active door child and an inactive
		// driver child.
		ui.car = Host.Make("Car");
		var controller = ui.car.AddComponent<CarController>();
		controller.enabled = false;
		var door = Host.Make("CarDoor");
		var driver = Host.Make("Driver", false);
		door.transform.parent = driver.transform.parent = ui.car.transform;

		ui.EnableCarScripts();
		Assert.True(controller.enabled);
		Assert.False(door.activeSelf);
		Assert.True(driver.activeSelf);
		ui.DisableCarScripts();
		Assert.False(controller.enabled);
		Assert.True(door.activeSelf);
		Assert.False(driver.activeSelf);
	}

	[Fact]
	public void A_requested_banner_shows_at_the_top()
	{
		var ads = Host.Level().adsManager;
		Assert.Contains("AdMob: banner YOUR_BANNER_AD_UNIT_ID shown at the Top", Host.Log(() => { ads.RequestBanner(); ads.banner(); }));
	}

	[Fact]
	public void A_watched_rewarded_video_pays_200_coins_once()
	{
		// The second request is made on the scene 2 manager, and the payout is checked only
		// through that manager.
		Host.Level().adsManager.RequestRewardBasedVideo();
		var ads = Host.Level(2).adsManager;
		ads.RequestRewardBasedVideo();
		// The baseline is read first because earlier tests can leave any saved total.
		int coins = PlayerPrefs.GetInt("totalcoins");
		Assert.DoesNotContain("not ready", Host.Log(ads.Rewardvideoadd));
		Assert.Equal(coins + 200, PlayerPrefs.GetInt("totalcoins"));
		// Once watched, the video is gone, so the second call pays nothing.
		Assert.Contains("Reward based video ad is not ready yet.", Host.Log(ads.Rewardvideoadd));
		Assert.Equal(coins + 200, PlayerPrefs.GetInt("totalcoins"));
	}
}

/*
 * Runs the game's scripts against the engine stub. Each fact starts a level through Host and adds
 * the objects one script needs. It then sends trigger messages or calls button handlers, steps
 * frames with Engine.Step and checks the state that results. The static helpers build the pieces
 * several facts share. Engine state such as Time.timeScale is static and carries over from one
 * step to the next, so a fact that depends on the clock running at full speed sets it back itself.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// A level with StartLevel already clicked, so each fact begins in play.
	/// </summary>
	static UIController StartedLevel()
	{
		var ui = Host.Level();
		ui.StartLevel();
		return ui;
	}

	/// <summary>
	/// Builds a pickup named Door. It has the collider, animation and audio that its click handlers
	/// use, a shown interact button, one hidden object to show and one shown object to hide.
	/// </summary>
	static PickupItemScript Pickup(UIController ui)
	{
		var pickup = Host.Make("Door").AddComponent<PickupItemScript>();
		pickup.gameObject.AddComponent<BoxCollider>();
		pickup.gameObject.AddComponent<Animation>();
		pickup.gameObject.AddComponent<AudioSource>();
		pickup.gameManager = ui.gameManager;
		pickup.interactButton = Host.Make("InteractButton");
		pickup.activateObjects = new[] { Host.Make("Opened", false) };
		pickup.deactivateObjects = new[] { Host.Make("Closed") };
		return pickup;
	}

	/// <summary>
	/// True once the hidden object is shown and the shown one is hidden.
	/// </summary>
	static bool Swapped(PickupItemScript pickup) => pickup.activateObjects[0].activeSelf && !pickup.deactivateObjects[0].activeSelf;

	[Fact]
	public void The_interact_button_shows_while_the_player_stays_inside()
	{
		var pickup = Pickup(StartedLevel());
		// The button is hidden first so that only a stay by the player can show it.
		pickup.interactButton.SetActive(false);
		// A collider that is not the player neither shows nor hides the button, on entering or on
		// leaving.
		var rock = Host.Make("Rock").AddComponent<Collider>();
		pickup.gameObject.SendMessage("OnTriggerStay", rock);
		Assert.False(pickup.interactButton.activeSelf);
		pickup.gameObject.SendMessage("OnTriggerStay", Host.Player);
		Assert.True(pickup.interactButton.activeSelf);
		pickup.gameObject.SendMessage("OnTriggerExit", rock);
		Assert.True(pickup.interactButton.activeSelf);
		pickup.gameObject.SendMessage("OnTriggerExit", Host.Player);
		Assert.False(pickup.interactButton.activeSelf);
	}

	[Fact]
	public void Interact_clicks_swap_their_objects_each_in_its_own_way()
	{
		var ui = StartedLevel();
		var pickup = Pickup(ui);
		// Each click handler is checked on a fresh pickup, since a click uses its pickup up.
		// Handlers 1 and 6 also hide the pickup, 2 plays its sound, and 3 turns off its collider
		// and plays both its animation and its sound.
		pickup.InteractButtonClicked1();
		Assert.True(Swapped(pickup));
		Assert.False(pickup.interactButton.activeSelf || pickup.gameObject.activeSelf);

		pickup = Pickup(ui);
		Assert.Contains("Door plays its sound", Host.Log(pickup.InteractButtonClicked2));
		Assert.True(Swapped(pickup));
		Assert.False(pickup.interactButton.activeSelf);

		pickup = Pickup(ui);
		string log = Host.Log(pickup.InteractButtonClicked3);
		Assert.False(pickup.GetComponent<BoxCollider>().enabled);
		Assert.True(Swapped(pickup));
		Assert.False(pickup.interactButton.activeSelf);
		Assert.Contains("Door plays its animation", log);
		Assert.Contains("Door plays its sound", log);

		pickup = Pickup(ui);
		pickup.InteractButtonClicked6();
		Assert.True(Swapped(pickup));
		// Handler 6 also moves the arrow on from target 0 to target 1.
		Assert.Equal(1, ui.gameManager.arrow.currentTarget);
		Assert.False(pickup.interactButton.activeSelf || pickup.gameObject.activeSelf);
	}

	[Fact]
	public void Interact_clicks_complete_the_level_once()
	{
		var ui = StartedLevel();
		Pickup(ui).InteractButtonClicked4();
		// 2.1 s is 105 frames, just past the 2 s delay GameManager.LevelComplete waits before
		// completing the level.
		Engine.Step(2.1f);
		Assert.True(ui.LevelCompleteP.activeSelf);

		ui.LevelCompleteP.SetActive(false);
		// Resetting the scale keeps the next 2.1 s step moving the scaled clock at full speed,
		// whatever completing the level left it at.
		Time.timeScale = 1;
		var pickup = Pickup(ui);
		// GameManager.ended is now true, so this click plays nothing and swaps nothing, and
		// handlers 4 and 5 neither complete the level again nor hide the pickup.
		Assert.DoesNotContain("plays", Host.Log(pickup.InteractButtonClicked2));
		Assert.False(Swapped(pickup) || pickup.interactButton.activeSelf);
		pickup.InteractButtonClicked4();
		pickup.InteractButtonClicked5();
		Engine.Step(2.1f);
		Assert.False(ui.LevelCompleteP.activeSelf);
		Assert.True(pickup.gameObject.activeSelf);

		// A new level brings a GameManager that has not ended. Handler 5 ends the level at once
		// and hides its pickup, and the panel is shown only after the delay.
		ui = StartedLevel();
		pickup = Pickup(ui);
		pickup.InteractButtonClicked5();
		Assert.True(ui.gameManager.ended);
		Assert.False(pickup.gameObject.activeSelf);
		Engine.Step(2.1f);
		Assert.True(ui.LevelCompleteP.activeSelf);
	}

	[Fact]
	public void Four_hits_break_a_tree_and_four_woods_complete_the_level()
	{
		var ui = StartedLevel();
		var trees = ui.gameManager.arrow.targets.Select(t => t.GetComponent<TreeScript>()).ToArray();
		// FindGameObjectWithTag skips objects that are not active in the hierarchy, and
		// Instantiate copies the tag to its clone, so the lookup after the break is expected to
		// find the broken tree placed where the tree stood.
		trees[0].brokenTreeObject.tag = "BrokenTree";
		for (int hit = 0; hit < 3; hit++)
			trees[0].DamageTree();
		// Three hits leave 25 health and no wood yet; the fourth breaks the tree.
		Assert.Equal(25, trees[0].health);
		Assert.Equal(0, ui.gameManager.wood);

		Assert.Contains("One shot audio plays TreeCut", Host.Log(trees[0].DamageTree));
		Assert.False(trees[0].gameObject.activeSelf);
		Assert.Equal(trees[0].transform.position, GameObject.FindGameObjectWithTag("BrokenTree").transform.position);
		Assert.True(trees[0].woodPoppup.activeSelf);
		Assert.Equal("1/4", trees[0].woodText.text);
		Assert.Equal(1, ui.gameManager.arrow.currentTarget);
		// A further hit on a broken tree adds no wood, so the count stays at 1.
		trees[0].DamageTree();
		Assert.Equal(1, ui.gameManager.wood);

		foreach (var tree in trees.Skip(1))
			for (int hit = 0; hit < 4; hit++)
				tree.DamageTree();
		Assert.Equal("4/4", trees[3].woodText.text);
		// The arrow stops on the last target, index 3, because IncrementTarget never moves past
		// the end.
		Assert.Equal(3, ui.gameManager.arrow.currentTarget);
		// 1.9 s and then 0.2 s fall on either side of the 2 s completion delay that starts at the
		// fourth break.
		Engine.Step(1.9f);
		Assert.False(ui.LevelCompleteP.activeSelf);
		Engine.Step(0.2f);
		Assert.True(ui.LevelCompleteP.activeSelf);
	}

	[Fact]
	public void The_guide_arrow_points_at_its_target_and_checkpoints_move_it_on()
	{
		var arrow = StartedLevel().gameManager.arrow;
		// The arrow stands at the origin; the first tree is at (-15, 0, 20), the second at (-5, 0, 20).
		Assert.Equal(360 - 36.87, arrow.transform.eulerAngles.y, 1);
		var once = Host.Make("Checkpoint").AddComponent<UpdateArrow>();
		var always = Host.Make("Checkpoint").AddComponent<UpdateArrow>();
		once.arrow = always.arrow = arrow;
		always.useOnce = false;
		// The single-use checkpoint disables itself after one call, while the other stays enabled.
		// The two calls move the arrow from target 0 to target 2.
		once.ArrowUpdate();
		Assert.False(once.enabled);
		// One frame lets LookAt.Update turn the arrow to the second tree: atan2(-5, 20) = -14.04
		// degrees, or 345.96.
		Engine.Step(0.02f);
		Assert.Equal(360 - 14.04, arrow.transform.eulerAngles.y, 1);
		always.ArrowUpdate();
		Assert.True(always.enabled);
		Assert.Equal(2, arrow.currentTarget);
	}

	/// <summary>
	/// Builds a patrolling enemy at the origin, with its AI control, agent and EnemyScript, and a
	/// patrol speed of 5.
	/// </summary>
	static RunCirclesNavMesh Enemy(params GameObject[] waypoints)
	{
		var enemy = Host.Make("Enemy");
		var patrol = enemy.AddComponent<RunCirclesNavMesh>();
		patrol.aicc = enemy.AddComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>();
		patrol.nma = enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<EnemyScript>();
		patrol.nma.stoppingDistance = 0.5f;
		patrol.speed = 5;
		patrol.waypoint = waypoints;
		return patrol;
	}

	[Fact]
	public void Enemies_patrol_their_waypoints_in_order_and_loop_or_are_destroyed()
	{
		StartedLevel();
		// The two numbers give x and z, so A stands at (0, 0, 20) and B at (20, 0, 20).
		var waypoints = new[] { Host.Make("A", true, 0, 20), Host.Make("B", true, 20, 20) };
		var looping = Enemy(waypoints);
		var once = Enemy(waypoints);
		once.destroy = true;
		Engine.Step(1f);
		// After 50 frames at 5 units a second the enemy is 5 units along its straight walk toward
		// A.
		Host.Near(new Vector3(0, 0, 5), looping.transform.position);
		Engine.Step(3.5f);
		// After 4.5 s in all the enemy has covered the 20 units to A, and B has become its target.
		Assert.Equal(1, looping.currentWaypoint);
		Assert.Same(waypoints[1].transform, looping.aicc.target);
		Engine.Step(4f);
		Assert.Equal(0, looping.currentWaypoint);
		Assert.Equal(1, looping.previousWaypoint);
		// B is 20 more units on, reached at about 8 s. The looping enemy then heads for A again,
		// while the enemy set to destroy has been destroyed, so it converts to false.
		Assert.False(once);

		Engine.Step(4f);
		Assert.Equal(1, looping.currentWaypoint);
		// In the stub, enabling an awake behaviour again calls OnEnable, which restarts the patrol
		// at waypoint 0.
		looping.enabled = false;
		looping.enabled = true;
		Assert.Equal(0, looping.currentWaypoint);
		Assert.Same(waypoints[0].transform, looping.aicc.target);
	}

	[Fact]
	public void The_player_entering_the_detector_starts_the_chase_once()
	{
		StartedLevel();
		var patrol = Enemy(Host.Make("A", true, 0, 20));
		var enemy = patrol.GetComponent<EnemyScript>();
		enemy.playerInKillRange = true;
		var detector = Host.Make("Detector");
		detector.AddComponent<PlayerDetected>().parentEnemyObject = patrol.gameObject;
		// Five frames let the detector and the enemy run Awake and Start before any trigger.
		Engine.Step(0.1f);

		// A collider that is not the player changes nothing.
		detector.SendMessage("OnTriggerEnter", Host.Make("Rock").AddComponent<Collider>());
		Assert.True(patrol.enabled && detector.activeSelf);
		detector.SendMessage("OnTriggerEnter", Host.Player);
		Assert.False(patrol.enabled);
		Assert.Same(Host.Player.transform, patrol.aicc.target);
		// The chase stops the patrol, aims the AI control at the player, sets the agent's speed to
		// 4 and clears the kill-range flag.
		Assert.Equal(4, patrol.nma.speed);
		Assert.True(enemy.playerDetected);
		Assert.False(enemy.playerInKillRange);

		enemy.playerDetected = false;
		// A second entry by the player changes nothing: the detection flag cleared by hand stays
		// false.
		detector.SendMessage("OnTriggerEnter", Host.Player);
		Assert.False(enemy.playerDetected);
	}

	[Fact]
	public void A_popup_trigger_hides_the_gameplay_UI_and_sets_its_time_scale()
	{
		var ui = StartedLevel();
		var popup = Host.Make("PopupTrigger").AddComponent<PopupScript>();
		popup.gameplayUI = ui.InGameUI;
		popup.popup = Host.Make("Popup", false);
		popup.timeScale = 0.5f;
		var again = Host.Make("PopupTrigger").AddComponent<PopupScript>();
		again.gameplayUI = ui.InGameUI;
		again.popup = popup.popup;
		again.disableTrigger = false;

		// The first trigger hides the gameplay UI, shows the popup, applies its time scale and
		// disables its own object. The second trigger, with disableTrigger off, stays active after
		// firing.
		popup.gameObject.SendMessage("OnTriggerEnter", Host.Player);
		Assert.False(ui.InGameUI.activeSelf);
		Assert.True(popup.popup.activeSelf);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(popup.gameObject.activeSelf);
		again.gameObject.SendMessage("OnTriggerEnter", Host.Player);
		Assert.True(again.gameObject.activeSelf);
	}

	[Fact]
	public void MoveMe_moves_and_turns_per_second_only_at_normal_speed()
	{
		StartedLevel();
		var mover = Host.Make("Boat").AddComponent<MoveMe>();
		mover.translate = true;
		mover.translation = new Vector3(1, 0, 2);
		mover.direction = -1;
		var spinner = Host.Make("Fan").AddComponent<MoveMe>();
		spinner.rotate = true;
		spinner.rotation = new Vector3(0, 90, 0);
		// After one second at timeScale 1 the boat sits at (1, 0, -2) and the fan has turned 90
		// degrees about y.
		Engine.Step(1f);
		Host.Near(new Vector3(1, 0, -2), mover.transform.position);
		Assert.Equal(90, spinner.transform.eulerAngles.y, 1);

		// At half speed MoveMe does nothing, so both stay where one second left them.
		Time.timeScale = 0.5f;
		Engine.Step(1f);
		Host.Near(new Vector3(1, 0, -2), mover.transform.position);
		Assert.Equal(90, spinner.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void The_colour_pulses_between_its_colours_and_hides_after_its_delay()
	{
		StartedLevel();
		var pulse = Host.Make("Glow").AddComponent<colourchange>();
		pulse.gameObject.AddComponent<Image>();
		pulse.duration = 2;
		pulse.disable = true;
		pulse.disableDelay = 3;
		// The colour lies between red and green, with r + g = 1 and green following PingPong of
		// Time.time over the 2 s duration. Time.time runs on from earlier facts, so the check
		// reads it instead of a fixed value.
		Engine.Step(0.3f);
		var colour = pulse.image.color;
		Assert.Equal(1, colour.r + colour.g, 3);
		Assert.Equal(Mathf.PingPong(Time.time, 2) / 2, colour.g, 3);
		// At 2.3 s the glow is still shown; by 3.3 s it is past its 3 s disable delay and hidden.
		Engine.Step(2f);
		Assert.True(pulse.gameObject.activeSelf);
		Engine.Step(1f);
		Assert.False(pulse.gameObject.activeSelf);
	}

	[Fact]
	public void Followers_keep_to_their_targets()
	{
		StartedLevel();
		var plane = Host.Make("Plane", true, 1, 3);
		// The shadow is expected to take the plane's position raised by 1000 and the plane's y
		// angle of 45, keeping its own x of 30 and z of 0.
		plane.transform.eulerAngles = new Vector3(10, 45, 20);
		var shadow = Host.Make("Shadow").AddComponent<followplane>();
		shadow.planeTarget = plane;
		shadow.transform.eulerAngles = new Vector3(30, 0, 0);
		var marker = Host.Make("MinimapArrow").AddComponent<FollowTarget2>();
		marker.target = plane.transform;
		// One frame runs Update for the shadow and LateUpdate for the marker.
		Engine.Step(0.02f);
		Host.Near(new Vector3(1, 1000, 3), shadow.transform.position);
		Host.Near(new Vector3(30, 45, 0), shadow.transform.eulerAngles);
		Host.Near(plane.transform.position, marker.transform.position);
	}

	[Fact]
	public void The_camera_follows_behind_and_above_its_target_with_damping()
	{
		StartedLevel();
		var camera = Host.Make("Camera", true, 0, -10).AddComponent<SmoothFollow>();
		foreach (var damping in new[] { "rotationDamping", "heightDamping" })
			typeof(SmoothFollow).GetField(damping, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(camera, 5f);
		Engine.Step(0.1f);
		// With no target yet, the camera stays where it was placed.
		Host.Near(new Vector3(0, 0, -10), camera.transform.position);

		var car = Host.Make("Car");
		car.transform.eulerAngles = new Vector3(0, 90, 0);
		camera.target = car.transform;
		Engine.Step(0.02f);
		// One frame closes a tenth of the gap: 9 of the 90 degrees, 0.5 of the 5 height.
		Host.Near(new Vector3(-1.564f, 0.5f, -9.877f), camera.transform.position);
		Assert.Equal(9, camera.transform.eulerAngles.y, 1);
		Engine.Step(5f);
		// After five seconds the camera has settled 10 units behind a target that faces +x and 5
		// units above it. Looking down at the target then gives a pitch of atan(5 / 10) = 26.57
		// degrees.
		Host.Near(new Vector3(-10, 5, 0), camera.transform.position);
		Assert.Equal(90, camera.transform.eulerAngles.y, 1);
		Assert.Equal(26.57, camera.transform.eulerAngles.x, 1);
	}
}

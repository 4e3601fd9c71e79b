using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads scenes as the example builds them, and reads what the stand-ins write.</summary>
static class Host
{
	public static MainMenuController Menu()
	{
		Application.LoadLevel(0);
		return Program.BuildMenu();
	}

	/// <summary>A level scene after its first frame, paused at UIController.setTimeScale.</summary>
	public static UIController Level(int scene = 1)
	{
		Application.LoadLevel(scene);
		var ui = Program.BuildLevel();
		Engine.Step(0.02f);
		return ui;
	}

	public static string Log(Action action)
	{
		var console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	public static GameObject Make(string name, bool active = true, float x = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	public static Collider Player => GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>();

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 2);
		Assert.Equal(expected.y, actual.y, 2);
		Assert.Equal(expected.z, actual.z, 2);
	}
}

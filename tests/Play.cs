using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes as the start does: load a scene, set the pad, run frames. The sounds
/// started since the last load are in log.
/// </summary>
public abstract class Play {

	protected static StringWriter log;

	protected static void Load(string scene) {
		Scenes.Register();
		System.Console.SetOut(log = new StringWriter());
		Pad();
		SceneManager.LoadScene(scene);
		Engine.RunFrame();
	}

	protected static void Pad(string button = null, string axis = null, float value = 0) {
		Input.ReleaseAll();
		if (button != null)
			Input.SetButton(button, true);
		if (axis != null)
			Input.SetAxis(axis, value);
	}

	protected static void Run(int frames) {
		for (int i = 0; i < frames; i++)
			Engine.RunFrame();
	}

	/// <summary>
	/// Holds the button for one frame, then keeps the axis alone for the given frames.
	/// </summary>
	protected static void Press(string button, int framesAfter, string axis = null, float value = 0) {
		Pad(button, axis, value);
		Run(1);
		Pad(null, axis, value);
		Run(framesAfter);
	}

	protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

	protected static Vector3 At => Player.transform.position;

	protected static Vector2 Velocity => Player.GetComponent<Rigidbody2D>().velocity;

	protected static bool Grounded => GameObject.Find("Foot").GetComponent<FootCheck>().grounded;

	protected static void Put(float x, float y) => Player.transform.position = new Vector3(x, y);
}

/*
 * Each input line is checked in full by Readable before the pad is touched, so one bad token drops
 * the whole step without running any frames. Status reads the state back through the engine's
 * lookups. It adds the player, companion, LevelNotes and overlay parts only when those objects are
 * found.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: registers the scenes, loads the one named by the first argument and runs the
// frames that standard input asks for, one line a step: a number of frames, then the buttons held
// and axis=value pairs. After each step it prints one status line.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Only these names count as buttons; any other token without '=' makes Readable reject the line.
string[] buttons = { "xboxA", "xboxB", "xboxX", "xboxY", "xboxRB", "xboxLB" };
string[] axes = { "Horizontal", "Vertical", "Horizontal2", "Vertical2" };

Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "cutscene_0");

string line;
// number counts blank and # lines too, so an error names the line by its place in the input.
for (int number = 1; (line = Console.ReadLine()) != null; number++) {
	line = line.Trim();
	if (line == "" || line.StartsWith("#"))
		continue;
	string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// A count of 0 is accepted: the pad is set and a status line is printed without running a
	// frame.
	if (!int.TryParse(parts[0], out int frames) || frames < 0 || !parts.Skip(1).All(Readable)) {
		Console.Error.WriteLine("line " + number + " skipped, cannot read: " + line);
		continue;
	}
	// Each step replaces the whole pad, so a button held on the previous line is released unless
	// it is listed again.
	Input.ReleaseAll();
	foreach (string part in parts.Skip(1)) {
		string[] pair = part.Split('=');
		if (pair.Length == 2)
			Input.SetAxis(pair[0], float.Parse(pair[1]));
		else
			Input.SetButton(part, true);
	}
	for (int i = 0; i < frames; i++)
		Engine.RunFrame();
	Console.WriteLine(Status());
}

bool Readable(string part) {
	string[] pair = part.Split('=');
	// A token such as Vertical=1=2 splits into three parts and fails both tests.
	return pair.Length == 1 ? buttons.Contains(part) : pair.Length == 2 && axes.Contains(pair[0]) && float.TryParse(pair[1], out _);
}

static string Status() {
	string scene = SceneManager.GetActiveScene().name;
	string status = "frame " + Time.frameCount + " scene " + scene + " camera " + Show(Camera.main.transform.position);
	GameObject player = GameObject.FindGameObjectWithTag("Player");
	if (player)
		status += " player " + Show(player.transform.position) + " velocity " + Show(player.GetComponent<Rigidbody2D>().velocity)
			+ " facing " + (player.transform.localScale.x > 0 ? "right" : "left") + " alive " + player.GetComponent<PlayerMove>().alive
			+ " grounded " + GameObject.Find("Foot").GetComponent<FootCheck>().grounded
			+ (player.transform.parent ? " under " + player.transform.parent.gameObject.name : "");
	GameObject companion = GameObject.FindGameObjectWithTag("Companion");
	if (companion)
		status += " companion " + Show(companion.transform.position);
	if (scene == "level_0")
		status += " LevelNotes " + (GameObject.Find("LevelNotes") ? "active" : "inactive");
	GameObject overlay = GameObject.Find("GameOverOverlay(Clone)");
	if (overlay)
		status += " overlay alpha " + overlay.GetComponent<Image>().color.a.ToString("0.000");
	return status;
}

static string Show(Vector2 v) => "(" + v.x.ToString("0.00") + ", " + v.y.ToString("0.00") + ")";

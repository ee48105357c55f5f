/*
 * Builds the two scenes in code: each builder makes objects with Make, adds colliders with Box,
 * adds components, then writes their serialized settings by reflection with Set, private fields
 * included. Register stores BuildCutscene and BuildLevel under their scene names for SceneManager
 * to run on load. Both builders start with BuildShared, which makes the managers and the main
 * camera and returns the camera so each scene can add its own camera script.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lays out cutscene_0 and level_0 as saved Unity scenes hold them. Art and sound are blank
/// placeholders: clips with only a name and a length.
/// </summary>
public static class Scenes {

	/// <summary>
	/// These layers are used as bit positions: the masks below are 1 &lt;&lt; 8 = 256 for ground
	/// and 1 &lt;&lt; 9 = 512 for walls.
	/// </summary>
	public const int GroundLayer = 8;
	public const int WallLayer = 9;

	public static void Register() {
		SceneManager.AddScene("cutscene_0", BuildCutscene);
		SceneManager.AddScene("level_0", BuildLevel);
	}

	/// <summary>
	/// Sets serialized fields, private ones too, as Unity's scene loader does.
	/// </summary>
	static T Set<T>(T target, params (string field, object value)[] values) {
		foreach ((string field, object value) in values)
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		return target;
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged", int layer = 0, GameObject parent = null) {
		GameObject o = new GameObject(name) { tag = tag, layer = layer };
		// With worldPositionStays false, the localPosition set next is taken relative to the
		// parent, or to the world when parent is null.
		o.transform.SetParent(parent?.transform, false);
		o.transform.localPosition = new Vector3(x, y);
		return o;
	}

	static GameObject Box(GameObject o, float width, float height, bool trigger = false, float offsetY = 0) {
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(0, offsetY);
		box.isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// The managers, the overlay canvas and the main camera that both scenes hold.
	/// </summary>
	static GameObject BuildShared() {
		Set(Make("InputController", 0, 0).AddComponent<InputController>(), ("minVertInput", 0.2f), ("minHozInput", 0.2f), ("aToleranceFrames", 5));

		GameObject sound = Make("SoundController", 0, 0);
		Set(sound.AddComponent<SoundController>(), ("talk_audiosource", sound.AddComponent<AudioSource>()));

		// A prefab stays outside the scene's object list, so Find cannot see it and scene loads do
		// not remove it; copies made by Instantiate are named GameOverOverlay(Clone).
		GameObject overlay = GameObject.CreatePrefab("GameOverOverlay");
		overlay.AddComponent<Image>().color = new Color(0, 0, 0, 1);
		Set(Make("GameManager", 0, 0).AddComponent<GameManager>(), ("PlayMusic", true), ("GameOverOverlay", overlay),
			("SpiderLevelSong", new AudioClip("spider_level_song", 90)), ("IntroSong", new AudioClip("intro_song", 60)));

		Make("OverlayCanvas", 0, 0);

		GameObject camera = Make("Main Camera", 0, 0.5f, "MainCamera");
		// localPosition is a field of this Transform, so setting z changes the camera itself,
		// which ends up at (0, 0.5, -10).
		camera.transform.localPosition.z = -10;
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static void BuildCutscene() {
		GameObject camera = BuildShared();
		Transform[] points = { Make("Point0", 0, 0).transform, Make("Point1", 8, 0).transform, Make("Point2", 8, 4).transform };
		Set(camera.AddComponent<CutsceneCamControl>(), ("Points", points), ("SceneToLoad", "level_0"),
			("stayTimes", new[] { 2f, 0f, 3f }), ("defaultStayTime", 1.5f), ("interpolationValue", 0.05f),
			("Dialogues", new[] { new AudioClip("dialogue_0", 1.8f), new AudioClip("dialogue_1", 1.2f), new AudioClip("dialogue_2", 2.5f) }));
	}

	/// <summary>
	/// A wall on the left; on the right a platform that moves over the player's head, then spikes and the goal.
	/// </summary>
	static void BuildLevel() {
		GameObject camera = BuildShared();
		Set(camera.AddComponent<CameraController>(), ("dampTime", 0.3f));

		Make("Origin", 0, 0, "Origin");
		// Ground spans y -2 to 0. The player's 1-tall box at y 0.5 and the Foot at local y -0.5
		// both rest on that top at y 0.
		Box(Make("Ground", 0, -1, layer: GroundLayer), 60, 2);
		Box(Make("Wall", -6.5f, 4, layer: WallLayer), 1, 8);

		GameObject player = Make("Player", 0, 0.5f, "Player");
		player.AddComponent<Rigidbody2D>();
		Box(player, 0.8f, 1);
		player.AddComponent<Animator>();
		FootCheck foot = Set(Make("Foot", 0, -0.5f, parent: player).AddComponent<FootCheck>(), ("groundLayers", (LayerMask)(1 << GroundLayer)), ("circleRadius", 0.1f));
		HandCheck[] hands = new HandCheck[2];
		for (int i = 0; i < 2; i++)
			hands[i] = Set(Make("Hand" + i, 0.45f, 0.25f - 0.5f * i, parent: player).AddComponent<HandCheck>(), ("wallLayers", (LayerMask)(1 << WallLayer)), ("circleRadius", 0.1f));
		Set(player.AddComponent<PlayerMove>(), ("hMinVelocity", 0.5f), ("hMaxVelocity", 5f), ("vMaxVelocity", 15f), ("hMaxAerialVelocity", 5f),
			("hInterpolationValue", 0.2f), ("hAerialInterpolationValue", 0.1f), ("jumpForce", 4f), ("forceFall", 2f),
			("wallJumpHorizontalAmount", 2f), ("wallJumpVerticalAmount", 2f), ("walljumpFallingVerticalForceBoostFactor", 1.5f),
			("walljumpCooldown", 1f), ("wallJumpForceAddFrames", 5), ("foot", foot), ("rightHand", hands[0]), ("rightHand2", hands[1]),
			("HitgroundAudio", new AudioClip("hit_ground", 0.2f)), ("JumpAudio", new AudioClip("jump", 0.3f)));

		GameObject companion = Make("Companion", -1, 2, "Companion");
		Set(companion.AddComponent<CompanionFollow>(), ("secondsToWait", 2f), ("xDistance", 3f), ("yDistance", 1.5f));
		companion.AddComponent<CompanionControl>();

		GameObject platform = Make("Platform", 5, 2, layer: GroundLayer);
		Box(platform, 3, 0.5f);
		// The second box is a trigger raised 0.5, covering y 2.25 to 2.75, the strip just above
		// the solid top where a rider stands.
		Box(platform, 3, 0.5f, true, 0.5f);
		Set(platform.AddComponent<platformMove>(), ("target", Make("PlatformTarget", 9, 2).transform), ("speed", 1.5f), ("distTolerance", 0.1f));

		// Spikes cover x 13.5 to 14.5 and y 0 to 0.5 as a trigger, so a body standing on the
		// ground at x 14 overlaps them.
		Box(Make("Spikes", 14, 0.25f), 1, 0.5f, true).AddComponent<KillTrigger>();
		Set(Box(Make("Goal", 20, 1), 1, 2, true).AddComponent<WinTrigger>(), ("SceneToLoad", "cutscene_0"));
		Make("LevelNotes", 0, 3).AddComponent<DeactivatePlayMode>();
	}
}

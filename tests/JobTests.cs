/*
 * Checks the game's behaviour end to end in the scenes built by Scenes, using members inherited
 * from Play such as Load, Pad, Press, Run and Put. Each test loads its own scene first. Expected
 * values are taken from the numbers set in Scenes, with one frame of the engine standing for 0.02
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, through the example's scenes.
/// </summary>
public class JobTests : Play {

	[Fact]
	public void WalkMovesAndTurnsHimAndHeStopsWithNoInput() {
		Load("level_0");
		Pad(null, "Horizontal", 1);
		Run(30);
		// hMaxVelocity is 5 in Scenes, so a speed above 4 after 30 frames means he is near top
		// speed; a positive scale x means he faces right.
		Assert.True(At.x > 1 && Velocity.x > 4 && Player.transform.localScale.x > 0);
		Pad(null, "Horizontal", -1);
		Run(20);
		Assert.True(Velocity.x < -4 && Player.transform.localScale.x < 0);
		Pad();
		Run(30);
		float x = At.x;
		Run(10);
		Assert.Equal(x, At.x);
	}

	[Fact]
	public void JumpRisesFallsFastPastThePeakAndLandsKeepingItsSpeedButNotFromMidAirOffALedge() {
		Load("level_0");
		Run(5);
		Press("xboxA", 0, "Horizontal", 1);
		float top = 0;
		int slowFrames = 0;
		for (int i = 0; i < 200 && !(top > 2 && Grounded); i++) {
			Run(1);
			top = Math.Max(top, At.y);
			// Stub gravity changes velocity by 9.81 × 0.02 ≈ 0.196 per frame, so under plain
			// gravity about five frames fall within ±0.5 of zero at the peak; at most one such
			// frame means the fall past the top is sped up.
			if (Velocity.y != 0 && Math.Abs(Velocity.y) < 0.5f)
				slowFrames++;
		}
		Assert.True(top > 2.5f && Grounded);
		Assert.True(slowFrames <= 1);
		Run(3);
		Assert.True(Velocity.x > 4);
		// Sound lines are written to the log in the order they play, so the jump clip must come
		// before the landing.
		Assert.Matches("jump[\\s\\S]*hit_ground", log.ToString());

		Load("level_0");
		// (6, 3) lies above the right end of the platform, whose solid box spans x 3.5 to 6.5 at
		// the start; running right for 25 frames takes him past that end.
		Put(6, 3);
		Pad(null, "Horizontal", 1);
		Run(25);
		Press("xboxA", 5, "Horizontal", 1);
		Assert.True(!Grounded && Velocity.y < 0);
	}

	[Fact]
	public void WallJumpPushesAwayFromTheWallAndWaitsForItsCooldown() {
		Load("level_0");
		Pad(null, "Horizontal", -1);
		// 90 frames is 1.8 s, enough at up to 5 units/s to cover the 5.6 units from his start to
		// the wall's face at x -6.
		Run(90);
		Press("xboxA", 12, "Horizontal", -1);
		Assert.True(Velocity.x > 2 && Velocity.y > 2);
		for (int i = 0; i < 60 && !GameObject.Find("Hand1").GetComponent<HandCheck>().hitting; i++)
			Run(1);
		Assert.True(At.y > 2);
		Press("xboxA", 12, "Horizontal", -1);
		// A second press straight after the wall jump falls within the 1-second walljumpCooldown,
		// so no push away from the wall is expected.
		Assert.True(Velocity.x <= 0);
		Run(10);
		Press("xboxA", 12, "Horizontal", -1);
		Assert.True(Velocity.x > 2);
	}

	[Fact]
	public void AnimatorIsToldWalkingGroundedJumpVSpeedAndDie() {
		Load("level_0");
		Animator animator = Player.GetComponent<Animator>();
		Pad(null, "Horizontal", 1);
		Run(20);
		Assert.True(animator.GetBool("WalkingOnFloor") && animator.GetBool("Grounded") && !animator.GetBool("Jump"));
		Press("xboxA", 2);
		Assert.True(animator.GetBool("Jump"));
		Run(10);
		Assert.True(!animator.GetBool("Grounded") && !animator.GetBool("Jump") && animator.GetFloat("vSpeed") > 0);
		Put(14, 0.5f);
		Run(2);
		Assert.True(animator.GetBool("Die") && animator.GetBool("Grounded") && animator.GetFloat("vSpeed") == 0);
	}

	[Fact]
	public void SpikesKillHimTheOverlayFadesInAndAReloadsTheLevel() {
		Load("level_0");
		GameManager manager = GameManager.Instance;
		Press("xboxA", 1);
		Assert.Same(manager, GameManager.Instance);
		Put(14, 0.5f);
		Run(100);
		Assert.False(Player.GetComponent<PlayerMove>().alive);
		GameObject overlay = GameObject.Find("GameOverOverlay(Clone)");
		Assert.Same(GameObject.Find("OverlayCanvas").transform, overlay.transform.parent);
		float early = overlay.GetComponent<Image>().color.a;
		Run(1800);
		float alpha = overlay.GetComponent<Image>().color.a;
		// early is read 100 frames after the death and shows the fade has begun; after 1800 more
		// frames (36 s) the test expects alpha to hold just at 0.35.
		Assert.True(early > 0.01f && alpha >= 0.35f && alpha < 0.3503f);
		Press("xboxA", 0);
		// == null goes through UnityEngine.Object's operator, which treats a destroyed object as
		// null; the reload must have replaced the old manager.
		Assert.True(manager == null && GameManager.Instance == GameObject.Find("GameManager").GetComponent<GameManager>());
		Assert.True(Player.GetComponent<PlayerMove>().alive);
	}

	[Fact]
	public void GoalLoadsItsScene() {
		Load("level_0");
		Put(20, 1);
		Run(2);
		Assert.Equal("cutscene_0", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PlatformTurnsAtBothEndsCarriesThePlayerAndLeavesHimUnderOrigin() {
		Load("level_0");
		Transform platform = GameObject.Find("Platform").transform;
		Put(5, 3);
		Run(30);
		Assert.Same(platform, Player.transform.parent);
		float riding = At.x - platform.position.x;
		// 300 frames is 6 s, during which the platform must reach its far end near x 9,
		// PlatformTarget's position, come back to about x 5, then head out again.
		float[] xs = Enumerable.Range(0, 300).Select(_ => { Run(1); return platform.position.x; }).ToArray();
		int far = Array.IndexOf(xs, xs.Max());
		Assert.InRange(xs[far], 8.8f, 9.1f);
		Assert.InRange(xs.Skip(far).Min(), 4.9f, 5.2f);
		Assert.True(xs.Last() > xs.Skip(far).Min() + 0.2f);
		Assert.Equal(riding, At.x - platform.position.x, 2);
		Pad(null, "Horizontal", 1);
		Run(60);
		Assert.Same(GameObject.FindGameObjectWithTag("Origin").transform, Player.transform.parent);
	}

	[Fact]
	public void CameraClosesInOnThePlayerAndTheRightStickShiftsIt() {
		Load("level_0");
		Put(-3, 0.5f);
		Run(150);
		Assert.Equal(-3, Camera.main.transform.position.x, 1);
		Pad(null, "Horizontal2", 1);
		Run(150);
		// The expected x is the player's -3 plus a shift of 3 units from the right stick.
		Assert.Equal(-3 + 3, Camera.main.transform.position.x, 1);
		Pad(null, "Vertical2", 1);
		Run(150);
		Assert.Equal(0.5f + 1.5f, Camera.main.transform.position.y, 1);
	}

	[Fact]
	public void CompanionDriftsNearThePlayerAndPicksANewPointAfterSecondsToWait() {
		Load("level_0");
		Transform companion = GameObject.FindGameObjectWithTag("Companion").transform;
		Run(90);
		Vector3 settled = companion.position;
		Run(8);
		// Within 8 frames of frame 90 the companion holds still. By frame 148, more than the 100
		// frames of secondsToWait have passed, so it has moved.
		Assert.True(Vector3.Distance(settled, companion.position) < 0.01f && Vector3.Distance(settled, At) < 4.6f);
		Run(50);
		Assert.True(Vector3.Distance(settled, companion.position) > 0.01f && Vector3.Distance(companion.position, At) < 4.6f);
	}

	[Fact]
	public void CutscenePansThroughItsPointsTellingSubscribersAndASkipsToTheLevel() {
		List<(int point, int frame, Vector3 camera)> reached = new List<(int, int, Vector3)>();
		// The event is static and outlives the test, so the handler is removed in finally even
		// when a load or frame throws.
		CutsceneCamControl.AudioClipHandler handler = point => reached.Add((point, Time.frameCount, Camera.main.transform.position));
		CutsceneCamControl.OnTriggerAudioClips += handler;
		try {
			Load("cutscene_0");
			Run(300);
		} finally {
			CutsceneCamControl.OnTriggerAudioClips -= handler;
		}
		Assert.Equal(new[] { 0, 1, 2 }, reached.Select(r => r.point));
		// stayTimes gives 2 s for Point0, which is 100 frames at 0.02 s each; 75 frames is 1.5 s,
		// the defaultStayTime, though stayTimes holds 0 for Point1.
		Assert.InRange(reached[1].frame - reached[0].frame, 100, 102);
		Assert.InRange(reached[2].frame - reached[1].frame, 75, 77);
		// When a point is reported, the camera is still at the point before it, with the z of -10
		// set in Scenes.
		Assert.True(Vector3.Distance(reached[1].camera, new Vector3(0, 0, -10)) < 0.1f);
		Assert.True(Vector3.Distance(reached[2].camera, new Vector3(8, 0, -10)) < 0.3f);
		Assert.True(Vector3.Distance(Camera.main.transform.position, new Vector3(8, 4, -10)) < 0.1f);
		Assert.Matches("dialogue_0[\\s\\S]*dialogue_1[\\s\\S]*dialogue_2", log.ToString());
		Press("xboxA", 0);
		Assert.Equal("level_0", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SongsLoopOnTheCameraEffectsPlayOverAndPlayingTalkClipFollowsTheDialogue() {
		Load("level_0");
		Press("xboxA", 5);
		AudioSource music = Camera.main.GetComponent<AudioSource>();
		Assert.True(music.clip.name == "spider_level_song" && music.loop && music.isPlaying);
		Assert.Contains("Main Camera: one-shot at volume 2 jump", log.ToString());
		Load("cutscene_0");
		music = Camera.main.GetComponent<AudioSource>();
		Run(50);
		// dialogue_0 lasts 1.8 s, or 90 frames, so the test expects it still playing 50 frames
		// after the load and over by frame 95.
		Assert.True(music.clip.name == "intro_song" && music.isPlaying && SoundController.Instance.playingTalkClip);
		Run(45);
		Assert.False(SoundController.Instance.playingTalkClip);
	}

	[Fact]
	public void DeactivatePlayModeHidesItsObjectAtStart() {
		Load("level_0");
		// Find sees only active objects, so null means DeactivatePlayMode has deactivated
		// LevelNotes.
		Assert.Null(GameObject.Find("LevelNotes"));
	}

	[Fact]
	public void ManagersPointAtTheNewSceneObjectsAfterALoad() {
		Load("level_0");
		Component[] before = { GameManager.Instance, SoundController.Instance, InputController.Instance };
		Load("cutscene_0");
		// Assert.Null would check the plain reference; == null counts the destroyed managers as
		// null.
		Assert.All(before, manager => Assert.True(manager == null));
		Assert.Same(GameObject.Find("GameManager").GetComponent<GameManager>(), GameManager.Instance);
		Assert.Same(GameObject.Find("SoundController").GetComponent<SoundController>(), SoundController.Instance);
		Assert.Same(GameObject.Find("InputController").GetComponent<InputController>(), InputController.Instance);
	}
}

/*
 * Keeps one GameManager alive across scene loads and starts a looping song through SoundController
 * when the active scene is level_0 or cutscene_0. TriggerGameOver, called by KillTrigger, adds the
 * game-over overlay under OverlayCanvas and fades it in. While the cached PlayerMove is dead, the
 * A button reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	static GameManager instance;

	public static GameManager Instance {

		get {
			if (instance == null) {
				instance = GameObject.Find ("GameManager").GetComponent<GameManager> ();

			}
			return instance;

		}

	}

	/// <summary>
	/// The first instance to wake becomes the singleton, and later ones destroy their GameObject.
	/// DontDestroyOnLoad applies only when no active object named GameManager is found.
	/// </summary>
	void Awake() {

		if (instance == null) {
			if (GameObject.Find ("GameManager") == null) 
				DontDestroyOnLoad (this.gameObject);
			
			instance = this;


		} else {
			Destroy (this.gameObject);
		}
	}



	[SerializeField] bool PlayMusic = true;
	[SerializeField] AudioClip SpiderLevelSong;
	[SerializeField] AudioClip IntroSong;

	[SerializeField] GameObject GameOverOverlay;
	GameObject overlayCanvas;

	PlayerMove playerMove;



	void Start () {


		if (PlayMusic) {

			if (SceneManager.GetActiveScene ().name == "level_0")
				SoundController.Instance.PlaySong (SpiderLevelSong);
			if (SceneManager.GetActiveScene ().name == "cutscene_0")
				SoundController.Instance.PlaySong (IntroSong);
		}

		overlayCanvas = GameObject.Find ("OverlayCanvas");

		if (GameObject.FindGameObjectWithTag ("Player") != null) {
			playerMove = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerMove> ();

		}
	}


	void Update () {


		if (playerMove != null) {

			if (!playerMove.alive && Input.GetButtonDown ("xboxA")) {
				
				SceneManager.LoadScene (SceneManager.GetActiveScene ().name);

			}
		}
	}

	public void TriggerGameOver() {

		GameObject overlay = Instantiate (GameOverOverlay);
		overlay.transform.SetParent (overlayCanvas.transform, false);

		// The step is fixed when called: at a deltaTime of 0.02 it is 0.0002 per frame, about 1750
		// frames to reach 0.35 alpha.
		StartCoroutine (FadeIn (overlay.GetComponent<Image> (), 0.35f, 0.01f * Time.deltaTime));

	}


	IEnumerator FadeIn(Image image, float targetAlpha, float step) {


		image.color = new Color (image.color.r, image.color.g, image.color.b, 0);

		while (image.color.a < targetAlpha) {

			image.color = new Color (image.color.r, image.color.g, image.color.b, image.color.a + step);

			yield return null;

		}
	}



}

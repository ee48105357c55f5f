/*
 * Persistent audio singleton with two sources. the_audiosource plays effects and looping songs and
 * falls back to the main camera's AudioSource when unassigned. talk_audiosource plays dialogue,
 * and playingTalkClip mirrors whether it is playing, refreshed each frame.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	static SoundController instance;

    public AudioSource the_audiosource;
    public AudioSource talk_audiosource;
    public bool playingTalkClip = false;

	public static SoundController Instance {

		get {
			if (instance == null) {
				instance = GameObject.Find ("SoundController").GetComponent<SoundController> ();

			}
			return instance;

		}

	}

	void Awake() {

		if (instance == null) {
			if (GameObject.Find ("SoundController") == null) 
				DontDestroyOnLoad (this.gameObject);

			instance = this;


		} else {
			Destroy (this.gameObject);
		}


		if (the_audiosource == null)
			the_audiosource = Camera.main.GetComponent<AudioSource> ();


	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (talk_audiosource != null)
        {
            if (!talk_audiosource.isPlaying)
                playingTalkClip = false;
            else
                playingTalkClip = true;
        }

	}

	public void PlayAudioClip(AudioClip clip) {

		// Overlaps any playing song, with a volume scale of 2.
		the_audiosource.PlayOneShot (clip, 2f);

	}

    /// <summary>
    /// Restarts the source with the new clip set to loop.
    /// </summary>
    public void PlaySong(AudioClip song) {

        the_audiosource.clip = song;
        the_audiosource.loop = true;
        the_audiosource.Play();

    }

    /// <summary>
    /// Replaces any dialogue still playing, and the clip plays once.
    /// </summary>
    public void PlayDialogue(AudioClip clip) {

        talk_audiosource.clip = clip;
        talk_audiosource.loop = false;
        talk_audiosource.Play();

    }




}

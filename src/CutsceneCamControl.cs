/*
 * Runs a cutscene camera through Points in order. For each point it plays the matching Dialogues
 * clip, raises OnTriggerAudioClips with the index, waits that point's stay time and advances.
 * Every frame the camera lerps toward the current point at z -10. After the last point it stays
 * put, and pressing A at any time loads SceneToLoad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CutsceneCamControl : MonoBehaviour {

	[SerializeField] Transform[] Points;
    [SerializeField] string SceneToLoad;
    [SerializeField] float[] stayTimes;

    [SerializeField] float interpolationValue;
    [SerializeField] float defaultStayTime;


    [SerializeField] public AudioClip[] Dialogues;

    bool videoReady;
    bool audioReady;


    Coroutine pointUpdateRoutine;

	int currentPointIndex;

	public delegate void AudioClipHandler(int PicturePoint);
	public static event AudioClipHandler OnTriggerAudioClips;

	void Start () {

		currentPointIndex = 0;


		if (stayTimes.Length > 0) {

			// A stay time of zero falls back to defaultStayTime.
			pointUpdateRoutine = StartCoroutine (UpdatePositionDelayed (stayTimes [currentPointIndex] == 0 ? defaultStayTime : stayTimes [currentPointIndex]));

		} else {

			// With no stay times set, every point gets defaultStayTime, and Update then starts the
			// first wait.
			stayTimes = new float[Points.Length];

			for (int i = 0; i < stayTimes.Length; i++)
				stayTimes [i] = defaultStayTime;

		}
	}

	void Update () {

        if (currentPointIndex < Points.Length && pointUpdateRoutine == null) {

            pointUpdateRoutine = StartCoroutine(UpdatePositionDelayed(stayTimes[currentPointIndex] == 0 ? defaultStayTime : stayTimes[currentPointIndex]));


        }


        if (currentPointIndex < Points.Length) {

            transform.position = new Vector3(
            Mathf.Lerp(transform.position.x, Points[currentPointIndex].position.x, interpolationValue),
            Mathf.Lerp(transform.position.y, Points[currentPointIndex].position.y, interpolationValue),
            -10);

        }



        if (Input.GetButtonDown ("xboxA")) {

            SceneManager.LoadScene(SceneToLoad);

        }

    }

	IEnumerator UpdatePositionDelayed(float stayTime) {

        // Dialogues and stayTimes are indexed by the point index, so both need an entry for each
        // point.
        SoundController.Instance.PlayDialogue(Dialogues[currentPointIndex]);
        if (OnTriggerAudioClips != null)
            OnTriggerAudioClips(currentPointIndex);

        yield return new WaitForSeconds (stayTime);


		currentPointIndex++;

		pointUpdateRoutine = null;
	}
}

/*
 * Loads SceneToLoad as soon as a collider tagged Player enters this trigger.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class WinTrigger : MonoBehaviour {

	[SerializeField] string SceneToLoad;

	void OnTriggerEnter2D(Collider2D other) {

		if (other.gameObject.tag == "Player") {
			SceneManager.LoadScene (SceneToLoad);
		}

	}


}

/*
 * When a living player enters this trigger, it calls Die on the player and GameManager's
 * TriggerGameOver; the alive check prevents a repeat.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class KillTrigger : MonoBehaviour {

	[SerializeField] string SceneToLoad;

	void OnTriggerEnter2D(Collider2D other) {

		if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<PlayerMove> ().alive) {
			
			other.gameObject.GetComponent<PlayerMove> ().Die ();
			GameManager.Instance.TriggerGameOver ();
		}
	
	}


}

/*
 * Moves a platform back and forth between its start position and target at speed units per second.
 * While the player is in its trigger, the player is parented to it and rides along, and on exit
 * the player is handed back to the object tagged Origin.
 */
using UnityEngine;

public class platformMove : MonoBehaviour {

	bool there;

	Vector2 thereDir;
	Vector2 backDir;
	Vector3 origin;

	Transform worldOrigin;

	[SerializeField] Transform target;


	//speed of platform moving to target
	[SerializeField] float speed;
	[SerializeField] float distTolerance = 1f;

	void Awake() {
		worldOrigin = GameObject.FindGameObjectWithTag ("Origin").GetComponent<Transform> ();

	}


	// Use this for initialization
	void Start () {
		origin = transform.position;


		// Directions are fixed here, so moving the target later does not change the path.
		thereDir = ((target.position - origin).normalized);
		backDir = ((origin - target.position).normalized);

	}

	// Update is called once per frame
	void Update () {

		if (there) {
		
			transform.Translate (backDir * Time.deltaTime * speed);
		
		} else {
		
			transform.Translate (thereDir * Time.deltaTime * speed);
		
		}




		// there is true while heading back, and it flips once the platform comes within
		// distTolerance of the end it is heading for.
		if (there && Vector3.Distance(transform.position, origin) < distTolerance) {
			there = false;
		

		}

		if (!there && Vector3.Distance(transform.position, target.position) < distTolerance) {
			there = true;

		} 




	}

	void OnTriggerEnter2D(Collider2D other) {


		if (other.gameObject.tag == "Player") {

			Debug.Log ("test");

			other.transform.SetParent (this.transform, true);
		

		}
	}


	void OnTriggerExit2D(Collider2D other) {

		if (other.gameObject.tag == "Player") {

			other.transform.SetParent (worldOrigin, true);
		}

	}
		

}

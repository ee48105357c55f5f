/*
 * Sets grounded each physics step when a circle of circleRadius at this transform overlaps a
 * groundLayers collider; PlayerMove reads it.
 */
using UnityEngine;

public class FootCheck : MonoBehaviour {

	RaycastHit2D hitLeft;
	RaycastHit2D hitRight;

    public LayerMask groundLayers;
	public bool grounded;


	[SerializeField] float circleRadius;
	[SerializeField] string floorTag = "Floor";

	bool left;
	bool right;

	void Awake() {

	}

	void FixedUpdate () {

        grounded = Physics2D.OverlapCircle(transform.position, circleRadius, groundLayers);



	}


	void OnDrawGizmos() {

	}


	void Update() {



	}
}

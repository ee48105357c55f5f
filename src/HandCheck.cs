/*
 * Sets hitting each physics step when a circle at this transform touches a wallLayers collider.
 */
using UnityEngine;

public class HandCheck : MonoBehaviour {

    [SerializeField] LayerMask wallLayers;

	public bool hitting;
    

    [SerializeField] float circleRadius = 0.5f;


	void FixedUpdate () {

        hitting = Physics2D.OverlapCircle(transform.position, circleRadius, wallLayers);



	}

	void OnDrawGizmos() {

	}
}

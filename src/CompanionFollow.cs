/*
 * Eases the companion toward a waypoint near the player and picks a new one every secondsToWait
 * seconds. Each frame it publishes xOffset and yOffset from the second stick, and CameraController
 * adds them to its target. The coroutine handle doubles as the timer flag, so only one wait runs
 * at a time.
 */
using UnityEngine;
using System.Collections;

public class CompanionFollow : MonoBehaviour {

    [SerializeField] float secondsToWait = 5.0f;
    [SerializeField] float interpolationValue = 0.1f;

    [SerializeField] float distanceModifier = 4;
    [SerializeField] float xOffsetInterpolation = 0.8f;
    [SerializeField] float xOffsetAdd = 1;

    [SerializeField] public float xOffset;
    [SerializeField] public float yOffset;

    [SerializeField] float xDistance = 1;
    [SerializeField] float yDistance = 1;

    Coroutine waypointRoutine;
    Transform the_playerTransform;

    Vector2 currentWaypoint; 


	void Start () {

        the_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        currentWaypoint = new Vector2(0,0);

	}


	void Update () {

        if (waypointRoutine == null) {

            waypointRoutine = StartCoroutine(SetNextWaypoint(GetNextWaypoint()));

        }


        // Covers interpolationValue of the remaining gap each frame; for example, 0.1 moves 10
        // percent closer.
        transform.position = Vector3.Lerp(transform.position, currentWaypoint, interpolationValue);

        xOffset = Mathf.Lerp(xOffset, the_playerTransform.position.x - transform.position.x, xOffsetInterpolation) + xOffsetAdd;

        yOffset = (InputController.vAxis2*yDistance);

        xOffset = (InputController.hAxis2 * xDistance);
    }


    IEnumerator SetNextWaypoint(Vector2 waypoint) {

        currentWaypoint = waypoint;

        yield return new WaitForSeconds(secondsToWait);

        waypointRoutine = null;

    }

    /// <summary>
    /// Cos and sin of 0.6 to 0.8 radians give about 0.70 to 0.83 and 0.56 to 0.72. These are scaled
    /// by distanceModifier and signed per axis by FlipCoin, then placed around the player plus the
    /// current offsets.
    /// </summary>
    Vector2 GetNextWaypoint() {

        return new Vector2(0, 0) {

            x = xOffset + the_playerTransform.position.x + Mathf.Cos(Random.Range(0.6f, 0.8f)) * distanceModifier * Global.FlipCoin(),
            y = yOffset + the_playerTransform.position.y + Mathf.Sin(Random.Range(0.6f, 0.8f)) * distanceModifier * Global.FlipCoin()
        };


    }






}

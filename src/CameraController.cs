/*
 * Moves the camera each frame toward the player's position plus the offsets published by the
 * companion's CompanionFollow. It eases x and y separately with SmoothDamp over dampTime and keeps
 * its own z. Start needs objects tagged Player and Companion to exist.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	Transform player_transform;
    Rigidbody2D player_rigidbody;
    CompanionFollow companion;

	[SerializeField] float dampTime;

    [SerializeField] float xInterpolateValue = 2;
    [SerializeField] float yInterpolateValue = 2;

    /// <summary>
    /// Per-axis SmoothDamp velocity carried between frames; only x and y are used.
    /// </summary>
    Vector3 vel;
    Vector3 pnt;

    float offsetX;
    float offsetY;
    float xTrg;
    float yTrg;

	void Start() {
        player_rigidbody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
		player_transform = GameObject.FindGameObjectWithTag("Player").transform;
        companion = GameObject.FindGameObjectWithTag("Companion").GetComponent<CompanionFollow>();
	}

	void Update () {
        xTrg = Mathf.Lerp(transform.position.x, player_transform.position.x, xInterpolateValue);
        yTrg = Mathf.Lerp(transform.position.y, player_transform.position.y, yInterpolateValue);

        offsetX = companion.xOffset;
        offsetY = companion.yOffset;

        transform.position = new Vector3(
            Mathf.SmoothDamp(transform.position.x, player_transform.position.x + offsetX, ref vel.x, dampTime),
            Mathf.SmoothDamp(transform.position.y, player_transform.position.y + offsetY, ref vel.y, dampTime),
            transform.position.z);
    }
}

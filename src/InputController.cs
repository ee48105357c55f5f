/*
 * Samples the gamepad once per frame into static fields that other scripts read: six button
 * states, two stick pairs with a dead zone, and xboxADown. xboxADown stays true for a few frames
 * after A is pressed. A single persistent instance is kept through the same Awake pattern as the
 * other managers.
 */
using UnityEngine;
using System.Collections;

public class InputController : MonoBehaviour {

	public static float vAxis;
	public static float hAxis;

	public static float vAxis2;
	public static float hAxis2;


	public static bool xboxA;
	public static bool xboxB;
	public static bool xboxX;
	public static bool xboxY;
	public static bool xboxRB;
	public static bool xboxLB;

	public static bool xboxADown;

	//Required input for controller to respond to input.
	public float minVertInput;
	public float minHozInput;

	int aToleranceCount;
	public int aToleranceFrames;
	Coroutine aToleranceRoutine;

	static InputController instance;

	public static InputController Instance {

		get {

			if (instance == null) {
				instance = GameObject.Find ("InputController").GetComponent<InputController> ();
			}

			return instance;
		}

	}

	void Awake() {

		if (instance == null) {
			if (GameObject.Find ("InputController") == null) 
				DontDestroyOnLoad (this.gameObject);

			instance = this;


		} else {
			Destroy (this.gameObject);
		}
	}

	void Update () {

		xboxA = Input.GetButton ("xboxA");
		xboxB = Input.GetButton ("xboxB");
		xboxX = Input.GetButton ("xboxX");
		xboxY = Input.GetButton ("xboxY");
		xboxRB = Input.GetButton ("xboxRB");
		xboxLB = Input.GetButton ("xboxLB");

		// Values whose magnitude is at or below the minimum become 0; for example, with
		// minHozInput 0.2 a reading of 0.15 gives 0.
		vAxis = Mathf.Abs (Input.GetAxis ("Vertical")) > minVertInput ? Input.GetAxis ("Vertical") : 0;
		hAxis = Mathf.Abs (Input.GetAxis ("Horizontal")) > minHozInput ? Input.GetAxis ("Horizontal") : 0;


		vAxis2 = Mathf.Abs (Input.GetAxis ("Vertical2")) > minVertInput ? Input.GetAxis ("Vertical2") : 0;
		hAxis2 = Mathf.Abs (Input.GetAxis ("Horizontal2")) > minHozInput ? Input.GetAxis ("Horizontal2") : 0;


		// With aToleranceFrames 3, xboxADown is true on the press frame and the next two, because
		// the coroutine resumes after Update each frame. After that it is false until A is pressed
		// again.
		if (aToleranceRoutine == null) {
		
			xboxADown = true;
			if (Input.GetButtonDown ("xboxA")) {
			
				aToleranceRoutine = StartCoroutine (ATRoutine ());
			
			} else
				xboxADown = false;
		
		} else
			xboxADown = true;
	}


	IEnumerator ATRoutine() {
	
		aToleranceCount = 0;

		while (aToleranceCount < aToleranceFrames) {
			aToleranceCount++;
			yield return null;
		}

		aToleranceRoutine = null;
	
	}



}

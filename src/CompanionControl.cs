using UnityEngine;

/// <summary>
/// Has no behaviour; the companion's movement lives in CompanionFollow.
/// </summary>
public class CompanionControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

	// Update is called once per frame
	void Update () {
	
	}
}

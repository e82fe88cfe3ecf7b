using UnityEngine;

public class CameraFixed : MonoBehaviour {
	/// <summary>
	/// Holds a camera reference and a divisor that starts at 1.
	/// </summary>
	tk2dCamera _camera;
	float _fDivX = 1;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}

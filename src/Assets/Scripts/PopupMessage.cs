/*
 * Shows strMessage in a tk2d text mesh once on Start and destroys its own object when the exit
 * button is clicked, so strMessage must be set before Start runs.
 */
using UnityEngine;

public class PopupMessage : MonoBehaviour {
	
	public tk2dTextMesh message;
	public tk2dUIItem btn_exit;
	public string strMessage = string.Empty;
	
	void Start () {
		message.text = strMessage;
		message.Commit();
	}
	
	private void OnEnable () {
		btn_exit.OnClick += click_exit;
	}
	
	private void OnDisable () {
		btn_exit.OnClick -= click_exit;
	}
	
	void click_exit () {
		Destroy (gameObject);
	}
}

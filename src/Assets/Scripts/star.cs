using UnityEngine;

public class star : MonoBehaviour {
	public int _iStar;
	
	// Use this for initialization
	void Start () {
		GetComponent<tk2dSprite>().SetSprite("star " + _iStar);
	}
}

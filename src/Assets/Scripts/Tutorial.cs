using UnityEngine;

public class Tutorial : MonoBehaviour {
	public string key; // tutorial1 or tutorial2
	
	// tap: the tutorial is done, time runs again and the hero may throw
	void OnMouseDown () {
		ES2.Save<int>(1, key);
		Time.timeScale = 1;
		GameObject.Find("Hero").GetComponent<Hero>().touch = true;
		Destroy(gameObject);
	}
}

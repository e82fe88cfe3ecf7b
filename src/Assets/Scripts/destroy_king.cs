using UnityEngine;

public class destroy_king : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	/// <summary>
	/// Destroys the whole GameObject, not just this component.
	/// </summary>
	void fade_complete()
	{
		Destroy(this.gameObject);
	}
}

/*
 * Shows a coin pickup. On creation it plays the coin sound, pops the object's scale and lifts it.
 * Start writes the shared Constants._iTotalCoin into the on-screen counter, so an earlier setCoin
 * call shows up there.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public GameObject ui_coin;
	public tk2dTextMesh txt_coin;
	
	
	private int _iUpdateCoin;
	// Use this for initialization
	void Awake()
	{
		// SendMessage with DontRequireReceiver raises no error if SoundManager has no
		// play_audio_coin method.
		GameObject.Find("SoundManager").GetComponent<SoundManager>().SendMessage("play_audio_coin", SendMessageOptions.DontRequireReceiver);
	}
	void Start () {
		ui_coin = GameObject.Find("UI_Coin");
		txt_coin = GameObject.Find("coin_txt").GetComponent<tk2dTextMesh>();
		
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.5f,1.5f,1.5f), "time", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(gameObject, iTween.Hash("delay", 0.1f, "scale", new Vector3(1,1,1), "time", 0.1f, "easetype", iTween.EaseType.linear));
		// The rise starts at 0.3 s and lasts 0.4 s, but Destroy at 0.5 s removes the object 0.2 s
		// into it.
		iTween.MoveTo(gameObject, iTween.Hash("delay", 0.3f, "position", new Vector3(transform.position.x, transform.position.y+2, transform.position.z),
			                                  "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));

		UpdateCoin();
		Destroy(gameObject, 0.5f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	void coin_complete()
	{
		Destroy(gameObject);
		UpdateCoin();
	}
	/// <summary>
	/// Adds 15 coins per unit to the shared total; for example, setCoin(2) adds 30.
	/// </summary>
	public void setCoin( int value )
	{
		Constants._iTotalCoin+=value*15;

	}
	void UpdateCoin()
	{
		// Commit rebuilds the tk2d mesh so the new total appears.
		txt_coin.text = Constants._iTotalCoin.ToString();
		txt_coin.Commit();
	}
}

/*
 * When this object's sprite animation fires a frame event, the animation stops and the laser
 * object is switched on; when the laser's own animation completes, this object is destroyed. While
 * it exists, each tower it touches takes _fDamage.
 */
using UnityEngine;

public class skill_pig_king2 : MonoBehaviour 
{
	public GameObject lazer;
	public float _fDamage;
	private tk2dSpriteAnimator animator;
	private int dem;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
		animator.AnimationEventTriggered += HandleAnimationEvent;
		// The laser's animator is looked up here even though the laser is only switched on later
		// by the event handler.
		lazer.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += LazerCompleteDelegate;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void HandleAnimationEvent(tk2dSpriteAnimator animator, 
	                                  tk2dSpriteAnimationClip clip, int frameNo) 
	{
		animator.Stop();
		lazer.SetActive(true);
		tk2dSpriteAnimationFrame frame = clip.GetFrame(8);
	}
	
	void LazerCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) 
	{
		Destroy(gameObject);
	}
	
	
	void OnTriggerEnter2D (Collider2D coll) {
		if(coll.gameObject.tag == "Tower")
		{   
			coll.gameObject.GetComponent<Tower>().update_heath_tower (_fDamage);
		}
	}
}

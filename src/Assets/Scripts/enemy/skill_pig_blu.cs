/*
 * Slides a projectile left at speed until it meets a tower, then stops it, deals _fDamage, plays
 * the explosion clip chosen by explode_clip_name and destroys the object when that clip completes.
 */
using UnityEngine;

public class skill_pig_blu : MonoBehaviour 
{
	public float speed = 1f;
	public float _fDamage;
	private tk2dSpriteAnimator animator;
	
	[HideInInspector]
	public int explode_clip_name;
	
	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Translate here works in local space, so left follows the object's rotation.
		gameObject.transform.Translate(Vector3.left * speed * Time.deltaTime);
	}
	
	void OnTriggerEnter2D (Collider2D coll) {
		if(coll.gameObject.tag == "Tower")
		{
			speed = 0;
			
			coll.gameObject.GetComponent<Tower>().update_heath_tower (_fDamage);
            
			switch(explode_clip_name)
			{
			case 0: animator.Play("explode_skill");break;
			case 1: animator.Play("explode_pig_king");break;
			case 2: animator.Play("explode_machine_small_blue");break;
			case 3: animator.Play("explode_machine_small_orange");break;
			default: break;

			}
			
			// The handler clears itself after destroying, so it runs once.
			animator.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
				Destroy(gameObject);
				animator.AnimationCompleted = null;
			};
		}
	}
}

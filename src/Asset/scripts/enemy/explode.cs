using UnityEngine;

public class explode : MonoBehaviour {
	
	private tk2dSpriteAnimator animator;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator> ();
		// The effect removes itself once its clip finishes, then detaches the handler.
		animator.AnimationCompleted = delegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		Destroy(gameObject);
		animator.AnimationCompleted = null;
		};
	}
	
	// Update is called once per frame
	void Update () {
	}

}

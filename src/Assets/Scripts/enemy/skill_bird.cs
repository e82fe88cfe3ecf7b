/*
 * A projectile pushed left by one impulse in Start; when it touches a tower it deals _fDamage,
 * spawns the explode prefab and removes itself.
 */
using UnityEngine;

public class skill_bird : MonoBehaviour 
{
	public float _fDamage;


	// Use this for initialization
	void Start () 
	{
		rigidbody2D.AddForce(-transform.right * 5 , ForceMode2D.Impulse);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
    void OnTriggerEnter2D (Collider2D coll) 
	{
		if(coll.gameObject.tag == "Tower")
		{
			coll.gameObject.GetComponent<Tower>().update_heath_tower (_fDamage);
			Instantiate (Resources.Load<GameObject>("explode"),transform.position,Quaternion.identity);
			Destroy(gameObject);
		}
	}
}

/*
 * Moves a simpler enemy along local x at _fSpeed until a trigger stops it: a battle zone halts it,
 * an axe marks it dead, and a tower replaces its body with the death object.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	public float _fSpeed;
    public GameObject StateDie;
    public GameObject body;
    public GameObject die;

	private bool isMove;
	private bool isDeath;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isDeath && !isMove)
		{	
			transform.Translate(_fSpeed* Time.deltaTime,0,0);
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Battle")
		{
			isMove = true;
		}
		else if(coll.gameObject.tag =="Axe1")
		{
			isDeath = true;
		}
		else if(coll.gameObject.tag == "Tower")
		{
			isMove = true;
			Destroy(body);
			die.SetActive(true);
		}
	}
}

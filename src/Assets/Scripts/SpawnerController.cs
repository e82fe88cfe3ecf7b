/*
 * Sends 5 plus the saved stage number of enemies, one every 3 seconds, each of a random type from
 * the first entries of enemies, on a random lane at the spawner's x. Once all are sent and every
 * spawned object is gone, it reports a win to the tower, a single time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnerController : MonoBehaviour {
	public GameObject[] enemies; // weakest first
	public Tower tower;
	
	private float[] _fArrLane = { -3.2f, -2.5f, -1.8f };
	private List<GameObject> _gEnemies = new List<GameObject>();
	private int _iCurrentStage;
	private bool _bSent = false;
	private bool _bWin = false;
	
	// Use this for initialization
	void Start () {
		_iCurrentStage = ES2.Load<int>("current_stage");
		StartCoroutine(spawn());
	}
	
	IEnumerator spawn () {
		for(int i = 0; i < 5 + _iCurrentStage; i++){
			// The upper bound of an int Random.Range is exclusive, so stage 3 draws types 0 to 2
			// and stage 1 only type 0.
			int _iType = Random.Range(0, Mathf.Min(_iCurrentStage, enemies.Length));
			float _fLane = _fArrLane[Random.Range(0, _fArrLane.Length)];
			spawn_enemy(_iType, new Vector3(transform.position.x, _fLane, 0));
			yield return new WaitForSeconds(3);
		}
		_bSent = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Destroyed Unity objects compare equal to null, so this holds once every spawned enemy is
		// gone; _bWin stops a second report.
		if(_bSent && !_bWin && _gEnemies.TrueForAll(enemy => enemy == null)){
			_bWin = true;
			tower.finish_stage(true);
		}
	}
	
	void spawn_enemy(int index, Vector3 position){
		_gEnemies.Add((GameObject)Instantiate(enemies[index], position, Quaternion.identity));
	}
	
	void SpawnEnemy0(Vector3 position){
		spawn_enemy(0, position);
	}
	
	void SpawnEnemy1(Vector3 position){
		spawn_enemy(1, position);
	}
}

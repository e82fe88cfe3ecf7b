/*
 * Sizes the tower's health by the saved tower level and shrinks its bar in proportion on each hit.
 * It ends the stage once, on whichever comes first, health reaching zero or a win report, and
 * shows the finish panel with the stage and stars.
 */
using UnityEngine;

public class Tower : MonoBehaviour {
	public tk2dSlicedSprite heath;
	public GameObject finish;
	
	private int[] _iArrHeath = { 100, 200, 300, 400, 500, 600 };
	private float _fHeath;
	private float _fMaxHeath;
	private float _fUpdateHeath_X;
	private float _fUpdateHeath_Y;
	private bool _bFinish = false;
	
	// Use this for initialization
	void Start () {
		int _iTowerLevel = 0;
		if(ES2.Exists("tower_level")){
			_iTowerLevel = ES2.Load<int>("tower_level");
		}
		_fMaxHeath = _iArrHeath[_iTowerLevel];
		_fHeath = _fMaxHeath;
		_fUpdateHeath_X = heath.dimensions.x;
		_fUpdateHeath_Y = heath.dimensions.y;
	}
	
	public void update_heath_tower(float value){
		GameObject.Find("SoundManager").SendMessage("play_audio_tower", SendMessageOptions.DontRequireReceiver);
		_fHeath -= value;
		if(_fHeath < 0){
			_fHeath = 0;
		}
		// The bar width follows the health left: a 4-wide bar at 150 of 300 becomes 2 wide, and
		// its height is kept.
		heath.dimensions = new Vector2(_fUpdateHeath_X * _fHeath / _fMaxHeath, _fUpdateHeath_Y);
		if(_fHeath <= 0){
			finish_stage(false);
		}
	}
	
	// won: stars by the health left; lost: 0 stars
	public void finish_stage(bool win){
		if(_bFinish){
			return;
		}
		_bFinish = true;
		Constants._bFinishStage = true;
		int _iCurrentStage = ES2.Load<int>("current_stage");
		int _iStarNumber = 0;
		if(win){
			// With a maximum of 300, health 250 gives 3 stars, 150 gives 2 and 90 gives 1; a loss
			// keeps 0.
			if(_fHeath > _fMaxHeath * 2 / 3){
				_iStarNumber = 3;
			}else if(_fHeath > _fMaxHeath / 3){
				_iStarNumber = 2;
			}else{
				_iStarNumber = 1;
			}
			if(_iCurrentStage < 20){
				ES2.Save<int>(_iCurrentStage + 1, "current_stage");
			}
		}
		// The panel receives the stage read before the save above, which is the one just played.
		GameObject _finish = (GameObject)Instantiate(finish, new Vector3(0, 0, 0), Quaternion.identity);
		_finish.GetComponent<FinishStageController>()._iCurrentStage = _iCurrentStage;
		_finish.GetComponent<FinishStageController>()._iStarNumber = _iStarNumber;
	}
}

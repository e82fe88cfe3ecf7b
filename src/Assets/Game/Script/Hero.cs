/*
 * Controls the player character: it restores the equipped axe and shield sprites and the coin and
 * jewel displays from saved data, aims a throw at the held pointer, and spawns thrown axe objects.
 * Start reads the saved equipment indices and totals; Update, while the pointer is held and not
 * blocked, stores the world target, starts the "play" animation and records whether the target is
 * on land. AxeActive then hides the held axe and creates one or three Axe prefabs carrying that
 * target, direction, distance, damage and land flag, and AxeUnActive shows the held axe again.
 * Escape loads the map scene asynchronously behind a loading overlay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hero : MonoBehaviour
{
	public tk2dTextMesh	_tk2dTxtCoin;

	public tk2dTextMesh	_tk2dTxtJewel;

	public GameObject	loading;

	public tk2dTextMesh	progress;

	public GameObject	Axe;

	public GameObject	Shield;

	public Vector3 target;

	public Sprite[]	_gAxes;

	public Sprite[]	_gShield;

	/// <summary>
	/// -1 means no axe is saved; it selects the "AxeNormal" prefab and leaves the held sprite
	/// unchanged.
	/// </summary>
	int _iAxeIndex = -1;

	int	_iShieldIndex = -1;

	int []	_iArrAxe;

	int []	_iArrShield;

	/// <summary>
	/// Index 0 is the damage for no equipped axe and index i + 1 for equipped axe i, so the table
	/// needs one more entry than the eight axes.
	/// </summary>
	int[] _iArrDamageAxe = new int[9] {3,3,5,7,9,11,13,15,17};

	Animator animator;

	int	_iDamageAxe;

	/// <summary>
	/// True when the last aim point hit a 2D collider tagged "Land"; it is copied to each thrown
	/// axe.
	/// </summary>
	bool	check_land;

	void Awake()
	{
		Application.targetFrameRate = 60;
		
		animator = GetComponent<Animator>();
	}

	/// <summary>
	/// Throws are accepted only while this is true, which Start sets when the "tutorial1" key
	/// exists.
	/// </summary>
	public bool touch;

	void Start() {
		// Cleared at scene start so that a stale drag flag cannot block aiming.
		Constants._bOnDrag = false;

		iTween.CameraFadeAdd ();
		iTween.CameraFadeFrom (0.5f, 1);

		if (ES2.Exists("tutorial1"))
		{
			touch = true;
		}
		else
		{
			touch = false;
		}
		
		if (ES2.Exists("_iArrEquipAxes"))
		{
			_iArrAxe = ES2.LoadArray<int>("_iArrEquipAxes");
		}
		
		if (ES2.Exists("_iArrEquipShields"))
		{
			_iArrShield = ES2.LoadArray<int>("_iArrEquipShields");
		}
		
		if (ES2.Exists("_iAxeIndex"))
		{
			_iAxeIndex = ES2.Load<int>("_iAxeIndex");
		}
		
		if (ES2.Exists("_iShieldIndex"))
		{
			_iShieldIndex = ES2.Load<int>("_iShieldIndex");
		}
		
		// The saved index is applied only when the equipped-axe array was saved too.
		if (_iArrAxe != null)
		{
			switch_weapon();
		}
		
		if (_iArrShield != null)
		{
			switch_shield();
		}
		
		// Without a saved "coin" key the display shows whatever Constants already holds.
		if (ES2.Exists("coin"))
		{
			Constants._iTotalCoin = ES2.Load<int>("coin");
			
			_tk2dTxtCoin.text = Constants._iTotalCoin.ToString();
			_tk2dTxtCoin.Commit ();
		} else {
			_tk2dTxtCoin.text = Constants._iTotalCoin.ToString();
			_tk2dTxtCoin.Commit ();
		}
		
		if (ES2.Exists("jewel"))
		{
			_tk2dTxtJewel.text = ES2.Load<int>("jewel").ToString();
			_tk2dTxtJewel.Commit ();
		} else
		{
			_tk2dTxtJewel.text = "0";
			_tk2dTxtJewel.Commit ();
		}
	}
	
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Time.timeScale = 1;
			StartCoroutine (loadAsync ("ChoseMap"));
		}

		// The 3D ray and the 2D point check serve different tests: any 3D collider under the
		// pointer blocks aiming, while the 2D hit decides the land flag.
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		// A zero direction makes this a point query, returning the 2D collider at the pointer's
		// world position, if any.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		// Aiming is refused while the stage is finished, while something is being dragged, or
		// before the tutorial key exists; it repeats every frame the button is held, so the target
		// follows the pointer.
		if (!Physics.Raycast(ray) && Input.GetMouseButton (0) && !Constants._bFinishStage && !Constants._bOnDrag && touch)
		{
			target = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// ScreenToWorldPoint returns the camera's depth as z, so z is reset to keep the target
			// on the play plane.
			target.z = 0;
			
			animator.SetBool ("play", true);
			
			if (hit.collider != null && hit.collider.tag == "Land")
			{
				check_land = true;
			} else
			{
				check_land = false;
			}
		}
	}

	IEnumerator loadAsync(string levelName) {

		// A visible overlay means a load is already running, so repeated Escape presses do not
		// start a second one.
		if (loading.activeSelf) yield break;
		loading.SetActive (true);

		AsyncOperation operation = Application.LoadLevelAsync (levelName);
		
		while (!operation.isDone) {
			progress.text = "Loading";
			progress.Commit ();
			// Yielding a plain value waits one frame, so the text is refreshed each frame until
			// the load finishes.
			yield return operation.isDone;
		}
		
	}
	
	/// <summary>
	/// Indices 0 to 7 pick that entry of _gShield, so the array needs at least eight sprites; -1
	/// and any other value keep the current sprite.
	/// </summary>
	void switch_shield()
	{
		switch(_iShieldIndex)
		{
		case -1:
			break;

		case 0:
			Shield.GetComponent<SpriteRenderer>().sprite = _gShield[0];			
			break;

		case 1:
			Shield.GetComponent<SpriteRenderer>().sprite = _gShield[1];			
			break;
		
		case 2:
			Shield.GetComponent<SpriteRenderer>().sprite = _gShield[2];			
			break;
		
		case 3:
			Shield.GetComponent<SpriteRenderer>().sprite = _gShield[3];			
			break;
		
		case 4:
			Shield.GetComponent<SpriteRenderer>().sprite = _gShield[4];			
			break;
		
		case 5:
			Shield.GetComponent<SpriteRenderer>().sprite = _gShield[5];			
			break;
		
		case 6:
			Shield.GetComponent<SpriteRenderer>().sprite = _gShield[6];			
			break;
		
		case 7:
			Shield.GetComponent<SpriteRenderer>().sprite = _gShield[7];			
			break;
		
		default:
			break;
		}
	}
	
	/// <summary>
	/// Same mapping as switch_shield, applied to the held axe with _gAxes.
	/// </summary>
	void switch_weapon()
	{
		switch(_iAxeIndex)
		{
		case -1:
			break;

		case 0:
			Axe.GetComponent<SpriteRenderer>().sprite = _gAxes[0];
			break;

		case 1:
			Axe.GetComponent<SpriteRenderer>().sprite = _gAxes[1];
			break;

		case 2:
			Axe.GetComponent<SpriteRenderer>().sprite = _gAxes[2];
			break;

		case 3:
			Axe.GetComponent<SpriteRenderer>().sprite = _gAxes[3];
			break;

		case 4:
			Axe.GetComponent<SpriteRenderer>().sprite = _gAxes[4];
			break;

		case 5:
			Axe.GetComponent<SpriteRenderer>().sprite = _gAxes[5];
			break;

		case 6:
			Axe.GetComponent<SpriteRenderer>().sprite = _gAxes[6];
			break;

		case 7:
			Axe.GetComponent<SpriteRenderer>().sprite = _gAxes[7];
			break;
			
		default:
			break;
		}
	}

	/// <summary>
	/// Each case hides the held axe and loads the prefab named by the index, spawning it at the
	/// held axe's position. For example index 2 loads "Axe3" with damage _iArrDamageAxe[3] = 7.
	/// Direction is measured from the hero, but distance from the held axe. An index outside -1 to
	/// 7 spawns nothing, yet the held axe stays as it was because the hide is inside each case.
	/// </summary>
	public void AxeActive() {

		string	axeName = string.Empty;

		switch(_iAxeIndex)
		{
		// With no saved axe the default prefab uses the first damage entry, 3.
		case -1:
			axeName = "AxeNormal";

			_iDamageAxe = _iArrDamageAxe[0];

			Axe.SetActive(false);
			
			GameObject AxeClone = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant = (GameObject)Instantiate(AxeClone, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant.GetComponent<Axe>().targetPosition = target;
			Axe_Instant.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant.GetComponent<Axe>().check_land = check_land;
			break;

		case 0:
			axeName = "Axe1";
			
			_iDamageAxe = _iArrDamageAxe[1];

			Axe.SetActive(false);
			
			GameObject AxeClone1 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant1 = (GameObject)Instantiate(AxeClone1, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant1.GetComponent<Axe>().targetPosition = target;
			Axe_Instant1.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant1.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant1.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant1.GetComponent<Axe>().check_land = check_land;
			break;

		case 1:
			axeName = "Axe2";
			
			_iDamageAxe = _iArrDamageAxe[2];

			Axe.SetActive(false);
			
			GameObject AxeClone2 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant2 = (GameObject)Instantiate(AxeClone2, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant2.GetComponent<Axe>().targetPosition = target;
			Axe_Instant2.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant2.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant2.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant2.GetComponent<Axe>().check_land = check_land;
			break;

		case 2:
			axeName = "Axe3";
			
			_iDamageAxe = _iArrDamageAxe[3];

			Axe.SetActive(false);
			
			GameObject AxeClone3 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant3 = (GameObject)Instantiate(AxeClone3, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant3.GetComponent<Axe>().targetPosition = target;
			Axe_Instant3.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant3.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant3.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant3.GetComponent<Axe>().check_land = check_land;
			break;

		case 3:
			axeName = "Axe4";
			
			_iDamageAxe = _iArrDamageAxe[4];

			Axe.SetActive(false);
			
			GameObject AxeClone4 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant4 = (GameObject)Instantiate(AxeClone4, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant4.GetComponent<Axe>().targetPosition = target;
			Axe_Instant4.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant4.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant4.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant4.GetComponent<Axe>().check_land = check_land;
			break;

		case 4:
			axeName = "Axe5";
			
			_iDamageAxe = _iArrDamageAxe[5];

			Axe.SetActive(false);
			
			GameObject AxeClone5 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant5 = (GameObject)Instantiate(AxeClone5, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant5.GetComponent<Axe>().targetPosition = target;
			Axe_Instant5.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant5.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant5.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant5.GetComponent<Axe>().check_land = check_land;
			break;

		case 5:
			axeName = "Axe6";
			
			_iDamageAxe = _iArrDamageAxe[6];

			Axe.SetActive(false);
			
			GameObject AxeClone6 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant6 = (GameObject)Instantiate(AxeClone6, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant6.GetComponent<Axe>().targetPosition = target;
			Axe_Instant6.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant6.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant6.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant6.GetComponent<Axe>().check_land = check_land;
			break;

		// This axe spawns three copies: one aimed at the target and two aimed 1.2 units below and
		// above it. All three share the central throw's direction and distance, so only their
		// target points differ.
		case 6:
			axeName = "Axe7";
			
			_iDamageAxe = _iArrDamageAxe[7];

			Axe.SetActive(false);
			
			GameObject AxeClone7 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant7 = (GameObject)Instantiate(AxeClone7, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant7.GetComponent<Axe>().targetPosition = target;
			Axe_Instant7.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant7.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant7.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant7.GetComponent<Axe>().check_land = check_land;


			GameObject AxeClone71 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant71 = (GameObject)Instantiate(AxeClone71, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant71.GetComponent<Axe>().targetPosition = new Vector3(target.x, target.y - 1.2f, target.z);
			Axe_Instant71.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant71.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant71.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant71.GetComponent<Axe>().check_land = check_land;


			GameObject AxeClone72 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant72 = (GameObject)Instantiate(AxeClone72, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant72.GetComponent<Axe>().targetPosition = new Vector3(target.x, target.y + 1.2f, target.z);
			Axe_Instant72.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant72.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant72.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant72.GetComponent<Axe>().check_land = check_land;
			break;

		// Same three-way spread as index 6, with the "Axe8" prefab and damage 17.
		case 7:
			axeName = "Axe8";
			
			_iDamageAxe = _iArrDamageAxe[8];

			Axe.SetActive(false);
			
			GameObject AxeClone8 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant8 = (GameObject)Instantiate(AxeClone8, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant8.GetComponent<Axe>().targetPosition = target;
			Axe_Instant8.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant8.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant8.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant8.GetComponent<Axe>().check_land = check_land;


			GameObject AxeClone81 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant81 = (GameObject)Instantiate(AxeClone81, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant81.GetComponent<Axe>().targetPosition = new Vector3(target.x, target.y - 1.2f, target.z);
			Axe_Instant81.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant81.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant81.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant81.GetComponent<Axe>().check_land = check_land;


			GameObject AxeClone82 = Resources.Load<GameObject>(axeName);
			GameObject Axe_Instant82 = (GameObject)Instantiate(AxeClone82, Axe.transform.position, Quaternion.identity);
			
			Axe_Instant82.GetComponent<Axe>().targetPosition = new Vector3(target.x, target.y + 1.2f, target.z);
			Axe_Instant82.GetComponent<Axe>().dicrection = target - transform.position;
			Axe_Instant82.GetComponent<Axe>().fDistance = Vector3.Distance(Axe.transform.position, target);
			Axe_Instant82.GetComponent<Axe>()._iDamageAxe = _iDamageAxe;
			Axe_Instant82.GetComponent<Axe>().check_land = check_land;
			break;

		default:
			break;
		}
	}
	
	/// <summary>
	/// Reverses the hide done in AxeActive.
	/// </summary>
	public void AxeUnActive() {
		Axe.SetActive(true);
	}
}

/*
 * Drives a thrown axe. On spawn it plays a throw sound. In Start it turns off the Land collider
 * and tweens the axe linearly to targetPosition at a fixed speed, calling complete when it
 * arrives. Trigger hits against tagged enemies pass _iDamageAxe to that enemy's script and destroy
 * the axe. Other contacts set a flag, so that on arrival complete pushes the axe along dicrection
 * and destroys it after a delay that shrinks with distance. Hitting Land plays a landing animation
 * and fades the axe out before cleanup.
 */
using UnityEngine;

public class Axe : MonoBehaviour {

    public GameObject land;
    public GameObject core;
    public GameObject graphic;
    public GameObject dat;

    public Vector3 targetPosition;
    public Vector3 dicrection;
    /// <summary>
    /// Distance to the target. It sets the flight time and picks the destroy delay in complete.
    /// </summary>
    public float fDistance;
    public int _iDamageAxe;
    public bool check_land;

    /// <summary>
    /// Fixed flight speed in units per second, used to turn fDistance into a tween time.
    /// </summary>
    private float fVelocity = 20;
    private float lobTime;
    private Animator animator;
    /// <summary>
    /// Set by any trigger contact whose tag is not in the enemy list, including Land. complete acts
    /// on it only when true.
    /// </summary>
    private bool _bIsColl;


    void Awake()
    {
        GameObject.Find("SoundManager").SendMessage("play_audio_throw_axe", SendMessageOptions.DontRequireReceiver);
        
    }

    // Use this for initialization
    void Start () {
        land = GameObject.Find("Land");
        // The Land collider is off while the axe flies, so the axe does not land early. complete
        // and OnDestroy turn it back on.
        land.GetComponent<Collider2D>().enabled = false;


        animator = graphic.GetComponent<Animator>();
        
        // Flight time is distance divided by speed, so an fDistance of 10 gives 10 / 20 = 0.5 s of
        // linear travel.
        lobTime = fDistance/ fVelocity;
        iTween.MoveTo(gameObject, iTween.Hash("position", targetPosition, "time", lobTime, "oncomplete", "complete", "easeType", iTween.EaseType.linear));
    }
	
	// Update is called once per frame
	void Update () {

	}

    void complete()
    {
        land.GetComponent<Collider2D>().enabled = true;
        if (_bIsColl == true)
        { 
            // The axe gets a push of 1200 along the normalized direction. The destroy delay then
            // gets shorter as distance grows: for example, fDistance 6 gives 0.2 s and fDistance
            // 12 gives 0.01 s.
            rigidbody2D.AddForce(dicrection.normalized * 1200);
            if (fDistance <= 3)
            {
                Destroy(gameObject, 0.4f);
            }
            else if (fDistance > 3 && fDistance <= 5)
            {
                Destroy(gameObject, 0.3f);
            }
            else if (fDistance > 5 && fDistance <= 7)
            {
                Destroy(gameObject, 0.2f);
            }
            else if (fDistance > 7 && fDistance <= 9)
            {
                Destroy(gameObject, 0.1f);
            }
            else if (fDistance > 9 && fDistance <= 11)
            {
                Destroy(gameObject, 0.07f);
            }
            else if (fDistance > 11)
            {
                Destroy(gameObject, 0.01f);
            }
        }
        
    }

    void rotate(float value)
    {
        gameObject.transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x, transform.rotation.y, value));
    }

    void OnDestroy()
    {
        // Destroying the axe early, on an enemy hit, skips complete, so the Land collider is
        // restored here too. The null check covers the case where Land was never found.
        if (land != null)
            land.GetComponent<Collider2D>().enabled = true;
    }

    void CleanUp()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Called each tween step with an alpha from 1 down to 0, and applied to both sprites so they
    /// fade together.
    /// </summary>
    void FadeOut(float value)
    {
       graphic.GetComponent<tk2dSprite>().color =  new UnityEngine.Color(1, 1, 1, value);
       dat.GetComponent<tk2dSprite>().color = new UnityEngine.Color(1, 1, 1, value);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "Land")
        {
            // On landing, physics stops, the animation and the "dat" sprite start, and the
            // graphic's collider is turned off. After a 0.1 s delay, a 0.5 s fade runs and then
            // CleanUp destroys the axe.
            rigidbody2D.isKinematic = true;
            animator.SetBool("animation", true);
            dat.SetActive(true);
            graphic.GetComponent<Collider2D>().enabled = false;
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "delay", 0.1, "time", 0.5, "onupdate", "FadeOut", "oncomplete", "CleanUp", "easeType", iTween.EaseType.linear));
        }

        // Each enemy tag maps to its own script type. A tag whose object lacks that component
        // would make GetComponent return null.
        if (coll.gameObject.tag == "Pig_Brown")
        {
            coll.gameObject.GetComponent<enemy_pig_brown>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_Green")
        {
            coll.gameObject.GetComponent<enemy_pig_green>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_Small")
        {
            coll.gameObject.GetComponent<enemy_small>().updateHeathEnemy(_iDamageAxe);
            // The first Pig_Small hit shows the tutorial2 prefab and freezes the game with
            // timeScale 0. This happens while no "tutorial2" key is saved or it is saved as 0.
            if (ES2.Exists("tutorial2") == false || ES2.Load<int>("tutorial2") == 0)
            {
                GameObject go = Resources.Load<GameObject>("tutorial2");
                Instantiate(go, new Vector3(-3.897852f, 1.965461f, 0f), Quaternion.identity);
                Time.timeScale = 0;
            }
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_Small_Bum")
        {
            coll.gameObject.GetComponent<enemy_small_bum>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_Blu")
        {
            coll.gameObject.GetComponent<enemy_pig_blu>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_King")
        {
            coll.gameObject.GetComponent<enemy_pig_king>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "pig_king_small")
        {
            coll.gameObject.GetComponent<enemy_pig_king_small>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_Fly")
        {
            coll.gameObject.GetComponent<enemy_fly>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_PingPong")
        {
            coll.gameObject.GetComponent<enemy_pingpong>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Ghost")
        {
            coll.gameObject.GetComponent<enemy_ghost>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_Machine_Blue")
        {
            coll.gameObject.GetComponent<enemy_machine_blue>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "Pig_Machine_Orange")
        {
            coll.gameObject.GetComponent<enemy_machine_orange>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "machine_pig_3")
        {
            coll.gameObject.GetComponent<enemy_pig_machine_3>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "machine_pig_4")
        {
            coll.gameObject.GetComponent<enemy_pig_machine_4>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else if (coll.gameObject.tag == "bird")
        {
            coll.gameObject.GetComponent<enemy_bird>().updateHeathEnemy(_iDamageAxe);
            Destroy(gameObject);
        }
        else
        {
            // Land also reaches this branch, because the Land check above is separate from this
            // if/else chain.
            _bIsColl = true;
        }
    }
}

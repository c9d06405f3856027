/*
 * Tracks the whale's distance as its world x and keeps the best one in PlayerPrefs under
 * BestDistance. At Start a FixedJoint joins the whale to the object tagged Player; its first
 * collision destroys that joint, pushes it upward and enables its box colliders. Before a win that
 * collision is a death that raises OnDeath; after WinTrigger reports a win, it raises
 * OnWinnerDeath instead. Tracking stops once the whale is dead or a winner.
 */
using UnityEngine;

public class SpermWhale : MonoBehaviour {

    public delegate void DefaultAction();

    public static DefaultAction OnDeath;

    public static DefaultAction OnWin;

    public static DefaultAction OnWinnerDeath;

    private float distanceTravelled;

    private float bestDistanceTravelled;

    private bool isDead;

	private bool isWinner;

    /// <summary>
    /// Limits OnCollisionEnter to the first contact.
    /// </summary>
    private bool isCollisionTriggered;

    private Rigidbody myRigidBody;
    private FixedJoint myFixedJoint;

    public float DistanceTravelled
    {
        get
        {
            return distanceTravelled;
        }
    }

    public float BestDistanceTravelled
    {
        get
        {
            return bestDistanceTravelled;
        }
    }

    public bool IsDead
    {
        get
        {
            return isDead;
        }
    }


    void OnEnable()
    {
        WinTrigger.OnWin += WinnerWinner;
    }

    void OnDisable()
    {
        WinTrigger.OnWin -= WinnerWinner;
    }

	// Use this for initialization
	void Start () {
        // Time.timeScale persists across scene loads, so it is reset to 1 here.
        Time.timeScale = 1f;
    
        isDead = false;
        isCollisionTriggered = false;
        bestDistanceTravelled = PlayerPrefs.GetFloat("BestDistance", 0f);

        myRigidBody = GetComponent<Rigidbody>();
        myFixedJoint = GetComponent<FixedJoint>();

        // set fixed joint connection
        myFixedJoint.connectedBody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
        
        // track distance travelled
        if (isDead == false && isWinner == false)
        {
            // Distance is the raw world x, so it can fall or go negative; the best only rises.
            distanceTravelled = transform.position.x;

            if (distanceTravelled > bestDistanceTravelled)
            {
                bestDistanceTravelled = distanceTravelled;
            }
        }
        
	}

    void OnCollisionEnter(Collision other)
    {
        if (isCollisionTriggered == false)
        {
			if (isWinner) {
                DecapitateHead();
                if (OnWinnerDeath != null)
                {
                    OnWinnerDeath();
                }
			} else {
	            // ground impact kills us
	 		   	ActivateDeath();
        	}
            isCollisionTriggered = true;
        }
    }

    void ActivateDeath()
    {
        if (isDead == false)
        {
            isDead = true;
            SpinMasterDJ.Instance.PlayBackHome();

            DecapitateHead();

            // save distance in case we move to another scene that resets the game instance
            PlayerPrefs.SetFloat("BestDistance", bestDistanceTravelled);

            // event notification
            if (OnDeath != null)
            {
                OnDeath();
            }
        }
    }

    void DecapitateHead()
    {
        // decapitate head!
        Destroy(GetComponent<FixedJoint>());   
        // With the joint gone the whale no longer follows the Player body; this impulse of 1 along
        // its local up knocks it loose.
        myRigidBody.AddRelativeForce(0, 1f, 0, ForceMode.Impulse);
        
        // enable any box collider!
        EnableAllBoxColliders();
    }

    void EnableAllBoxColliders()
    {
        BoxCollider[] colliders = transform.GetComponents<BoxCollider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
    }

	/// <summary>
	/// WinTrigger passes the distance to credit. Current and best are overwritten with it and saved
	/// at once, and isWinner then freezes tracking in Update.
	/// </summary>
	void WinnerWinner(float maxDistance) 
	{
		if (isWinner == false) 
		{
			distanceTravelled = maxDistance;
			bestDistanceTravelled = maxDistance;
			PlayerPrefs.SetFloat("BestDistance", bestDistanceTravelled);

			isWinner = true;
            if (OnWin != null)
            {
			    OnWin();
            }
		}
	}

    /// <summary>
    /// Saving here covers leaving the scene without a death, and it stores the last run's distance
    /// under PreviousDistance.
    /// </summary>
    void OnDestroy()
    {
		PlayerPrefs.SetFloat("BestDistance", bestDistanceTravelled);
		PlayerPrefs.SetFloat("PreviousDistance", distanceTravelled);
    }
}

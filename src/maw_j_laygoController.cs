using UnityEngine;
using System.Collections;

public class maw_j_laygoController : MonoBehaviour {
	private string name = "Maw J Laygo";
	private Animator animator;
	public GameObject player;
	private CharacterHealth playerHealth;
	private EnemyAudio enemyAudio;
	private AudioSource audioSource;
	public CharacterController controller;
	public float speed;
	public int followDistance;
	public int targetDistance;
	private Vector3 startingPosition, movePosition;
	private State state;
	
	private float timeToDisappear = 10.0f;
	
	private int power;

	public int objectiveOf;
	private GameObject unitDetail;
	private EnemyHealth thisHealth;
	
	/// <summary>
	/// 23/72 of the clip is about 0.319 normalized time; the tolerance is 0.25/72, a quarter frame.
	/// The hit lands once a swing, on the first frame that reaches the window.
	/// </summary>
	int frameCount = 72; // 24 fps * 3 seconds
    int triggerFrame = 23; // approximate frame where sword hits character
    float hitTolerance = 0.0034722222f; // tolerance around the hit time
    float triggerTime = 23f/72; // trigger time for when the attack hits	
	float lastNormalizedTime; // attack time at the previous frame
	
	private float timeSinceDead = 0;
	
	private Highlight highlight;
	
	/// <summary>
	/// Every kill of this unit grants a fixed 50 experience.
	/// </summary>
	public int GrantingExp
    {
        get
        {
            return 50;
        }
    }
	
	// Use this for initialization
	void Start () {
		// Quest 0 is the quest this unit counts toward.
		objectiveOf = 0;
		player = GameObject.Find("Player");
		highlight = GetComponentInChildren<Highlight>();
		
		animator = GetComponent<Animator>();
		
		startingPosition = movePosition = transform.position;
		
		enemyAudio = GetComponent<EnemyAudio>();
		audioSource = GetComponent<AudioSource>();

		state = State.Idle;
		// Damage dealt to the player per landed hit.
		power = 45;
		
		thisHealth = GetComponent<EnemyHealth>();
	}
	
	// Update is called once per frame
	void Update () {
		// Fetched every frame; fails if the object named Player has no CharacterHealth.
		playerHealth = player.GetComponent<CharacterHealth>();
		
		if(unitDetail != null)
		{
			// Only updates the detail panel while this unit is hovered, shown as a 0..1 fraction.
			unitDetail.GetComponentInChildren<UnityEngine.UI.Slider>().value = thisHealth.currentHealth/thisHealth.maxHealth;
		}
		
		
		// While the attack animation runs, movement decisions are skipped so the swing is not cut
		// off.
		if(!animationIsPlaying("attack"))
		{
			if(!thisHealth.isDead)
			{
				//If player is in attack range and hasn't died, attack
				if(!playerHealth.isDead && Vector3.Distance(player.transform.position, transform.position) < 4) 
				{
					animator.Play("attack");
				}
				//If player is in range, chase after it
				else if(Vector3.Distance(player.transform.position, transform.position) < targetDistance) 
				{
					Quaternion directionToFollow = Quaternion.LookRotation(player.transform.position - transform.position);
               		// Zeroing x and z keeps the unit upright, but the quaternion is no longer
               		// normalized.
               		directionToFollow.x = 0;
               		directionToFollow.z = 0;
               		transform.rotation = Quaternion.Slerp(transform.rotation, directionToFollow, Time.deltaTime * 10);
					moveToPlayer();
				}
				//If not in range anymore, go to original position
				else if(Vector3.Distance(transform.position, startingPosition) > followDistance)
				{
					moveToPosition();
				}
				
			}else
			{
				//If is dead, destroy the unit after some seconds
				timeSinceDead += Time.deltaTime; //count dead time
				// Stops the body being moved or pushed after death.
				controller.enabled = false; //disable movement
				
				// Includes inactive children so a hidden map dot is removed too.
				Transform[] children = gameObject.GetComponentsInChildren<Transform>(true);
				foreach(Transform child in children)
				{
					if(child.name == "MapDot") //destroy minimap dot
					{	
						Destroy(child.gameObject);
					}
				}
				
				// The corpse stays for timeToDisappear seconds (10) before removal.
				if(timeSinceDead > timeToDisappear)
				{
					Destroy(gameObject);
				}
			}
		}else
		{	
			float normalizedTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
			//If is attacking, verify is player is in range, turn towards them
			if(!playerHealth.isDead && Vector3.Distance(player.transform.position, transform.position) < 4) 
			{
				Quaternion rotation = Quaternion.LookRotation(player.transform.position - transform.position);
				rotation.x = 0;
               	rotation.z = 0;
               	transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10);

				// Damage lands on the frame that reaches the window around the hit frame, once a swing.
				if(lastNormalizedTime < triggerTime - hitTolerance && normalizedTime >= triggerTime - hitTolerance)
				{
					//if on the hit frame, attack
					player.GetComponent<CharacterHealth>().CurrentHealth -= power;
					audioSource.clip = enemyAudio.PlayHit(); 
					audioSource.Play();
				}
				
			}
			lastNormalizedTime = normalizedTime;
		}
	}
	
	//verify if animation is happening
	bool animationIsPlaying(string animationTag)
	{
		// Matches by state tag, not state name, on layer 0.
		if(animator.GetCurrentAnimatorStateInfo(0).IsTag(animationTag))
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	//wait for attack animation to end
	IEnumerator WaitForAttackAnimation ()
	{
	    // Not started anywhere in this class.
	    while (animator.GetCurrentAnimatorStateInfo(0).IsTag("attack") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
	        yield return null; 
	} 
	
	
	//highlight effect on mouse over
	void OnMouseEnter()
	{
		highlight.on();
		
		// Reuses an existing panel so only one UnitDetail exists at a time.
		unitDetail = GameObject.Find("UnitDetail");
		
		if(unitDetail == null)
		{
			// The prefab must contain a Slider and a Text child.
			unitDetail = Instantiate(Resources.Load("UI/UnitDetail")) as GameObject;
			unitDetail.gameObject.name = "UnitDetail";
			unitDetail.GetComponentInChildren<UnityEngine.UI.Text>().text = name;
		}
	}
	
	//turn off highlight when exiting
	void OnMouseExit()
	{
		highlight.off();
		
		if(unitDetail != null)
		{
			Destroy(unitDetail);
			unitDetail = null;
		}
		
	}
	
	
	void moveToPlayer()
	{
		// Stops within 3 units so it does not push into the player.
		if(Vector3.Distance(player.transform.position, transform.position) > 3)
		{
			animator.SetBool("isMoving", true);
			
			// Only starts a new step clip once the previous one finishes.
			if(!audioSource.isPlaying)
			{
				audioSource.clip = enemyAudio.PlayWalk(); 
				audioSource.Play();
			}
			
			controller.SimpleMove(transform.forward * speed);
		}else
		{
			animator.SetBool("isMoving", false);
		}
	}

	void moveToPosition()
	{
		// Counts as home within 2 units of the spawn point.
		if(Vector3.Distance(movePosition, transform.position) > 2)
		{
			animator.SetBool("isMoving", true);
			
			if(!audioSource.isPlaying)
			{
				audioSource.clip = enemyAudio.PlayWalk(); 
				audioSource.Play();
			}
			
			Quaternion rotation = Quaternion.LookRotation(movePosition - transform.position);
        	rotation.x = 0;
        	rotation.z = 0;
        	transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10);

			controller.SimpleMove(transform.forward * speed);
		}else
		{
			animator.SetBool("isMoving", false);
			// The state field is written but never read for decisions.
			state = State.Idle;
		}
	}
	
	enum State
	{
		Idle,
		MovingBack,
		Attack,
		Targeting
	}

}

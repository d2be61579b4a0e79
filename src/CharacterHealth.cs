using UnityEngine;
using UnityEngine.UI;

public class CharacterHealth : MonoBehaviour //Character's health points
{
	public Slider slider; //Health expressed in percentage (Full health to empty) 
	
	public float currentHealth; //Current health points from the character
	private float lastHealth; //Verifies if unit was hurt
	public float maxHealth; //Max amount of health points
	
	private float refillingRate;
	private Animator animator;
	
	public bool isDead; //State of unit's life, dead or alive
	public bool refilling; //Is using a health potion and is healing

	
    /// <summary>
    /// Caps only the top; a value below zero is stored as it is.
    /// </summary>
    public float CurrentHealth
    {
        get
        {
			return currentHealth;
        }
        set
        {
			if (value > maxHealth)
			{
				currentHealth = maxHealth;
			}
			else
			{
				currentHealth = value;
			}
        }
    }


	
	// Use this for initialization
	void Start () 
	{
		maxHealth = currentHealth = lastHealth = 100; //Sets only 100 points at first
		isDead = false;
		refilling = false;
		refillingRate = 5; //Health restored per second
		animator = GetComponent<Animator>();
		slider = GameObject.Find("HealthOrb").GetComponent<Slider>();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(refilling)
		{
			CurrentHealth += refillingRate * Time.deltaTime;
		}
	
		// Death is detected from this ratio, so maxHealth must not be zero.
		slider.value = currentHealth / maxHealth; //update slider is character was hurt

		if(slider.value <= 0.0f && !isDead)
		{
			isDead = true;
			
			animator.SetTrigger("died");
			CharacterControl.instance.PlayDeathSound();
			// The delay matches the death animation before the second clip plays.
			Invoke("DeathAudioPlay", 1.6f); //play death sound in a frame after death animation
		}
	}

	void DeathAudioPlay () {
		CharacterControl.instance.PlayDeath();
	}
}

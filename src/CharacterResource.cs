using UnityEngine;
using UnityEngine.UI;

public class CharacterResource : MonoBehaviour //Mana
{
	public Slider slider;

	public float maxMana; //Max mana
	public float currentMana; //Current mana points
	
	private bool refilling; //Is using a mana potion and is healing
	public float refillingSpeed; //How much it refills per sec

	// Use this for initialization
	void Start () 
	{
		maxMana = currentMana = 100; //Max mana set at first
		refillingSpeed = 1; //mana restored per second
		slider = GameObject.Find("ManaOrb").GetComponent<Slider>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Regenerates whenever mana is below the maximum.
		refilling = currentMana == maxMana ? false : true;
		
		if(refilling)
		{
			currentMana += refillingSpeed * Time.deltaTime;
		}
	
		// Clamps the overshoot from the last frame's regeneration.
		if(currentMana >= maxMana)
		{
			slider.value = 1;
			currentMana = maxMana; //Cap max mana
		}

		slider.value = currentMana / maxMana; //update slider is character was hurt
	}
}

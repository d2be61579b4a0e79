/*
 * Stores the player's sound clips; the Play methods play nothing themselves but return a random
 * clip from hit, walk or no-energy for a caller's AudioSource.
 */
using UnityEngine;

public class CharacterAudio : MonoBehaviour 
{
	public AudioClip[] death;
	public AudioClip[] hit;
	public AudioClip[] walk;
	public AudioClip[] noEnergy;
	public AudioClip levelUp;
	public AudioClip pickUp;

	public AudioClip PlayHit()
	{
		int i = Random.Range(0, hit.Length);
		return hit[i];
	}
	
	public AudioClip PlayWalk()
	{
		int i = Random.Range(0, walk.Length);
		return walk[i];
	}
	
	public AudioClip PlayNoEnergy()
	{
		int i = Random.Range(0, noEnergy.Length);
		return noEnergy[i];
	}
}

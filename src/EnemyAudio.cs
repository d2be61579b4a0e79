/*
 * Returns enemy clips for callers to play: death indices 1 and 0 are fixed, while hit and walk
 * clips are chosen at random.
 */
using UnityEngine;

public class EnemyAudio : MonoBehaviour 
{
	public AudioClip[] death;
	public AudioClip[] hit;
	public AudioClip[] walk;

	public AudioClip PlayDeath()
	{
		return death[0];
	}
	
	public AudioClip PlayDeathSound()
	{
		return death[1];
	}
	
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
}

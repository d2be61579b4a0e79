using UnityEngine;

/// <summary>
/// Central access to the player components; the static instance is the player set in Awake.
/// </summary>
public class CharacterControl : MonoBehaviour {

	public static CharacterControl instance;
	public CharacterHealth characterHealth;
	public CharacterResource characterResource;
	public CharacterLevel characterLevel;
	public CharacterMovement characterMovement;
	public CharacterQuesting characterQuesting;
	public CharacterAudio characterAudio;

	public AudioSource actionSource; //audio from actions eg. walk, hit
	public AudioSource speakSource; //audio from speaking eg. death
	public AudioSource levelSource; //audio from leveling up

	public Animator animator;

	void Awake () {
		instance = this;
	}

	//called by animator to play death audio
	public void PlayDeath () {
		// Index 1 is the delayed death clip, so death needs at least two clips.
		actionSource.clip = characterAudio.death [1];
		actionSource.Play ();	
	}

	public void PlayDeathSound () {
		// Index 0 is the clip played right when the player dies.
		speakSource.clip = characterAudio.death [0];
		speakSource.Play ();	
	}

	public void PlayLevelUp () {
		levelSource.clip = characterAudio.levelUp;
		levelSource.Play ();
	}
	public void PlayPickUp () {
		speakSource.clip = characterAudio.pickUp;
		speakSource.Play ();
	}

	public void PlayNoEnergy()
	{
		// Stops the no-energy clip from restarting every frame while one plays.
		if (!speakSource.isPlaying) {
			speakSource.clip = characterAudio.PlayNoEnergy();
			speakSource.Play();
		} 
	}
}

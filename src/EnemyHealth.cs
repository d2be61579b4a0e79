/*
 * Starts an enemy at 100 health. On the first frame health is zero or below, it drops a Heart
 * prefab half a unit up, plays the second death clip on the second AudioSource and triggers the
 * death animation; 1.8 seconds later it plays the first clip on the first source.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour 
    {
	
    public float currentHealth;
    public float maxHealth;
    private Animator animator;
    public bool isDead;

    void Start()
    {
        maxHealth = currentHealth = 100;
        isDead = false;
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (currentHealth <= 0 && !isDead)
        {
            Vector3 gemPosition = this.transform.position;
            gemPosition.y += 0.5f;
            Instantiate(Resources.Load("Heart"), gemPosition, this.transform.rotation);
            isDead = true;
            GetComponents<AudioSource>()[1].clip = GetComponent<EnemyAudio>().PlayDeathSound();
            GetComponents<AudioSource>()[1].Play();
            Invoke("PlayDeathAudio", 1.8f);
            animator.SetTrigger("died");
        }
    }

    void PlayDeathAudio()
    {
        GetComponents<AudioSource>()[0].clip = GetComponent<EnemyAudio>().PlayDeath();
        GetComponents<AudioSource>()[0].Play();
    }
}

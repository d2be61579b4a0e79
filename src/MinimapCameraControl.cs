/*
 * Each frame re-finds the Player object and holds the minimap camera 75 units straight above it.
 */
using UnityEngine;

public class MinimapCameraControl : MonoBehaviour 
{
	public GameObject character;

	public void Start()
	{
		character = GameObject.Find("Player");
	}

	void Update ()
	{
		character = GameObject.Find("Player");
		transform.position = new Vector3(character.transform.position.x, character.transform.position.y + 75, character.transform.position.z);
	}
}

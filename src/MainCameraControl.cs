/*
 * Each frame finds the Player object and places the camera 14 units up and 10 behind it.
 */
using UnityEngine;

public class MainCameraControl : MonoBehaviour {
	public GameObject character;

	void Update () {
		character = GameObject.Find("Player");
		transform.position = new Vector3(character.transform.position.x, character.transform.position.y + 14, character.transform.position.z - 10);
	}
}

/*
 * Button click handler that loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Area02Script : MonoBehaviour {
	public void OnClick() {
		SceneManager.LoadScene(1);
	}
}

/*
 * Button click handler that loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Area01Script : MonoBehaviour {
	public void OnClick() {
		SceneManager.LoadScene(0);
	}
}

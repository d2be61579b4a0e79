/*
 * Button click handler that loads the scene at build index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Area03Script : MonoBehaviour {
	public void OnClick() {
		SceneManager.LoadScene(2);
	}
}

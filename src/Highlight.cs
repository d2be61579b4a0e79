using UnityEngine;

/// <summary>
/// Hover outline of a unit: lights its object's Renderer while the mouse is over the unit.
/// </summary>
public class Highlight : MonoBehaviour {
	public void on () {
		GetComponent<Renderer>().enabled = true;
	}

	public void off () {
		GetComponent<Renderer>().enabled = false;
	}
}

using UnityEngine;

/// <summary>
/// The player's attack; CharacterLevel.Strength sets its damage.
/// </summary>
public class CharacterFighterControl : MonoBehaviour {
	public int damage; //Damage dealt per hit
}

using UnityEngine;

/// <summary>
/// Scene-wide UI actions, on the "GameManager" object.
/// </summary>
public class GameManager : MonoBehaviour {
	//open the skill distributor; CharacterLevel looks for it by this name
	public void SetSkillDistributor () {
		GameObject skillDistributor = Instantiate(Resources.Load("UI/SkillDistributor")) as GameObject;
		skillDistributor.name = "SkillDistributor";
	}
}

/*
 * Drives a quest-giver NPC. Start finds four marker children by name, and each frame Update reads
 * the player's quest state for objectiveOf. It shows an exclamation mark for an unoffered quest, a
 * gray question mark while in progress, a white one when completed and nothing once done, on both
 * the world and minimap markers. Hovering highlights the NPC and opens one shared UnitDetail panel
 * with its name, and leaving removes it; PlayGreet plays the greet clip.
 */
using UnityEngine;

public class desertedMawJLaygoController : MonoBehaviour {
	
	private string name = "Deserted Maw J Laygo";
	private Highlight highlight;
	private GameObject unitDetail;
	
	GameObject exclamationMark; 
	GameObject exclamationMarkMinimap;
	
	GameObject questionMark;
	GameObject questionMarkMinimap;
	
	public AudioClip greet;
	public AudioSource audioSource;
	
	public int objectiveOf;
	public bool quest;

	void Start () {
		
		// Markers are matched by exact child name; any that are not found stay null, and Update
		// needs all four.
		Transform[] children = transform.GetComponentsInChildren<Transform>();
		foreach(Transform child in children)
		{
			if(child.name == "ExclamationMark") 
			{	
				exclamationMark = child.gameObject;
			}
			if(child.name == "ExclamationMarkMinimap") 
			{	
				exclamationMarkMinimap = child.gameObject;
			}
			if (child.name == "QuestionMark") 
			{	
				questionMark = child.gameObject;
			}
			if (child.name == "QuestionMarkMinimap") 
			{	
				questionMarkMinimap = child.gameObject;
			}

		}
		
		highlight = GetComponentInChildren<Highlight>();
		audioSource = GetComponent<AudioSource>();
		
		// This overrides any Inspector value, so the NPC always tracks quest 0.
		objectiveOf = 0;
	}
	
	public void PlayGreet()
	{
		audioSource.clip = greet; 
		audioSource.Play();
	}
	
	void Update () {
		// The id must exist in the player's quest list, or GetQuestById throws.
		CharacterQuesting.QuestState questState  = CharacterControl.instance.GetComponent<CharacterQuesting>().GetQuestById(objectiveOf);
		
		if(questState == CharacterQuesting.QuestState.None)
		{
			exclamationMark.GetComponent<Renderer>().enabled = true;
			exclamationMarkMinimap.GetComponent<Renderer>().enabled = true;
			
			questionMark.GetComponent<Renderer>().enabled = false;
			questionMarkMinimap.GetComponent<Renderer>().enabled = false;
		} else if(questState == CharacterQuesting.QuestState.PickedUp)
		{
			exclamationMark.GetComponent<Renderer>().enabled = false;
			exclamationMarkMinimap.GetComponent<Renderer>().enabled = false;
			
			questionMark.GetComponent<Renderer>().enabled = true;
			questionMarkMinimap.GetComponent<Renderer>().enabled = true;
			
			questionMark.GetComponent<SpriteRenderer>().color = Color.gray;
			questionMarkMinimap.GetComponent<SpriteRenderer>().color = Color.gray;
			
		} else if(questState == CharacterQuesting.QuestState.Completed)
		{
			exclamationMark.GetComponent<Renderer>().enabled = false;
			exclamationMarkMinimap.GetComponent<Renderer>().enabled = false;
			
			questionMark.GetComponent<Renderer>().enabled = true;
			questionMarkMinimap.GetComponent<Renderer>().enabled = true;
			
			questionMark.GetComponent<SpriteRenderer>().color = Color.white;
			questionMarkMinimap.GetComponent<SpriteRenderer>().color = Color.white;
			
		} else if(questState == CharacterQuesting.QuestState.Done)
		{
			exclamationMark.GetComponent<Renderer>().enabled = false;
			exclamationMarkMinimap.GetComponent<Renderer>().enabled = false;
			
			questionMark.GetComponent<Renderer>().enabled = false;
			questionMarkMinimap.GetComponent<Renderer>().enabled = false;
		}
		
	}
	
	//highlight effect on mouse over
	void OnMouseEnter()
	{
		highlight.on();
		
		// An open UnitDetail is reused so only one panel exists; the name is written only into a
		// newly made panel.
		unitDetail = GameObject.Find("UnitDetail");
		
		if(unitDetail == null)
		{
			unitDetail = Instantiate(Resources.Load("UI/UnitDetail")) as GameObject;
			// Renaming drops the (Clone) suffix so later Find("UnitDetail") calls match it.
			unitDetail.gameObject.name = "UnitDetail";
			unitDetail.GetComponentInChildren<UnityEngine.UI.Text>().text = name;
		}
	}
	
	//turn off highlight when exiting
	void OnMouseExit()
	{
		highlight.off();
		
		if(unitDetail != null)
		{
			// Destroys whichever panel was found or made, even one opened by another unit.
			Destroy(unitDetail);
			unitDetail = null;
		}
	}
}

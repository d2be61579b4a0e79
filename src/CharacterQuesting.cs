/*
 * Keeps quests as parallel lists indexed by quest id, filled in Start with a single quest 0. A
 * quest moves from None to PickedUp; ProgressById then caps progress at the target and marks it
 * Completed, and CompleteQuestById sets Done and grants the experience reward. GenerateText lists
 * picked-up and completed quests with their progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterQuesting : MonoBehaviour 
{	
	public enum QuestState
	{
		None,
		PickedUp,
		Completed,
		Done
	}
	
	public List<QuestState> quests;
	public List<int> questTarget;
	public List<int> questExpReward;
	
	public List<int> questProgress;
	
	public List<string> questDetail;
	public List<string> questName;
	
	public void PickUpQuestById(int id)
	{
		// The id must be below the count added in Start, or the list indexer throws.
		quests[id] = QuestState.PickedUp;
	}
	
	public void CompleteQuestById(int id)
	{
		// Done is set whatever the prior state, so callers decide when the reward is due.
		quests[id] = QuestState.Done;
		CharacterControl.instance.characterLevel.CurrExp += questExpReward[id];
	}
	
	public void ProgressById(int id)
	{
		int newProgress = questProgress[id] + 1;
		if(newProgress < questTarget[id])
		{
			questProgress[id] = newProgress;
		}else
		{
			questProgress[id] = questTarget[id]; //cap progress
			
			// Reaching the target before pick-up keeps progress capped but leaves the state at
			// None; the next call after pick-up completes it.
			if(quests[id] == QuestState.PickedUp)
			{	
				quests[id] = QuestState.Completed;
			}
		}
	}
	
	public QuestState GetQuestById(int id)
	{
		return quests[id];
	}
	
	// Use this for initialization
	void Start () 
	{	
		quests = new List<QuestState>();
		questTarget = new List<int>();
		questExpReward = new List<int>();
		questProgress = new List<int>();
		
		questDetail = new List<string>();
		questName = new List<string>();
		
		//Quest 0
		quests.Add(QuestState.None);
		questTarget.Add(15);
		questExpReward.Add(1500);
		questProgress.Add(0);
		questName.Add("My very first quest in the woods.");
		questDetail.Add("Kill 15 Maw J Laygo.");
	}
	
	public string GenerateText()
	{
		string text = string.Empty;
		
		for(int i = 0; i < quests.Count; i++)
		{
			if(quests[i] == QuestState.PickedUp || quests[i] == QuestState.Completed)
			{
				text = text + questName[i] + '\n';
				text = text + questDetail[i] + '\n';
				text = text + "Progress: " + questProgress[i] + "/" + questTarget[i] + "\n";
			}
		}		
		return text;
	}
}

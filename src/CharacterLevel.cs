/*
 * Tracks level, experience and four stat points, and pushes stats into sibling components:
 * strength sets fighter damage, intelligence sets max mana, vitality sets max health. Setting
 * CurrExp runs any level-ups, then refreshes the level text and experience bar that Start finds by
 * name, so it needs Start to have run first. Update shows an open-skill-distributor button while
 * points remain unspent.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterLevel : MonoBehaviour {

	private Slider expBar;
	private Text levelText;
	private GameObject openSkillDistributor;
	private Button openButton;
	
	public ParticleSystem particleSystem;
	
	public int currExp = 0;

	private int strength;
	public int dexterity;
	private int intelligence;
	private int vitality;

	private int maxLevel = 20;
	private int currLevel = 1;
	
	public int Strength
	{
		get
		{
			return strength;
		}
		
		set
		{
			strength = value;
			// Damage is 50 plus 5 per point, so strength 4 gives 70.
			GetComponent<CharacterFighterControl>().damage = (50 + strength * 5);
		}
	}
	
	public int Intelligence
	{
		get
		{
			return intelligence;
		}
		
		set
		{
			intelligence = value;
			GetComponent<CharacterResource>().maxMana = (100 + intelligence * 5);
			// A lower intelligence can shrink max mana below current mana, so current is clamped
			// down to it.
			if(GetComponent<CharacterResource>().maxMana < GetComponent<CharacterResource>().currentMana)
			{
				GetComponent<CharacterResource>().currentMana = GetComponent<CharacterResource>().maxMana;
			}
		}
	}
	
	public int Vitality
	{
		get
		{
			return vitality;
		}
		
		set
		{
			vitality = value;
			GetComponent<CharacterHealth>().maxHealth = (100 + vitality * 5);
			
			if(GetComponent<CharacterHealth>().maxHealth < GetComponent<CharacterHealth>().CurrentHealth)
			{
				GetComponent<CharacterHealth>().CurrentHealth = GetComponent<CharacterHealth>().maxHealth;
			}
		}
	}

	public int PointsLeft
	{
		get
		{
			// Each level grants 10 points; at level 3 with 12 spent, 18 remain.
			return (currLevel * 10) - (strength + dexterity + intelligence + vitality);
		}
	}
	
	public int ExpToNextLevel
	{
		get
		{
			// The threshold is (level*10) squared: 100 at level 1, 400 at level 2.
			return (int) System.Math.Pow(currLevel * 10, 2);
		}
	}
	
	
	public int CurrExp
	{
		get
		{
			return currExp;
		}

		set
		{
			currExp = value;

			// A single large gain can raise several levels, up to maxLevel.
			while(currExp >= ExpToNextLevel && currLevel < maxLevel)
			{
				// Leftover experience carries over: 450 at level 1 becomes 350 at level 2, which
				// is below 400, so the loop stops there.
				currExp -= ExpToNextLevel; //reset experience
				currLevel++; //up a level
				GetComponent<CharacterHealth>().CurrentHealth = GetComponent<CharacterHealth>().maxHealth; //if character leveled up, restore health
				particleSystem = GetComponent<ParticleSystem>();
				particleSystem.Clear();
				particleSystem.Play();
                CharacterControl.instance.PlayLevelUp();
			}

			levelText.text = currLevel.ToString();
			// The float cast avoids integer division, which would show 0 until the bar filled.
			expBar.value = (float)currExp/ExpToNextLevel;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		expBar = GameObject.Find("ExperienceBar").GetComponent<Slider>();
		levelText = GameObject.Find("CharLevel").GetComponent<Text>();
		
		levelText.text = "1";
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PointsLeft > 0 && GameObject.Find("SkillDistributor") == null && openSkillDistributor == null)
		{
			openSkillDistributor = Instantiate(Resources.Load("UI/OpenSkillDistributor")) as GameObject;
			openButton = GameObject.Find("OpenSkillDistributorButton").GetComponent<Button>();
			openButton.onClick.AddListener(OpenClick);
		}else if(PointsLeft == 0 || GameObject.Find("SkillDistributor") != null)
		{
			Destroy(openSkillDistributor);
		}
	}
	
	
	void OpenClick()
	{
		GameObject.Find("GameManager").GetComponent<GameManager>().SetSkillDistributor();
	}

}

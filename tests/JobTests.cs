/*
 * Drives the game's scripts through the engine in this program, one test per behaviour, and checks
 * the results through UI sliders and texts, audio clips, animator state and object lifetimes.
 * xUnit makes a new JobTests for each test, so the constructor opens a fresh area and runs one
 * frame time before reading the player and its control. Time then moves through Area.Run or
 * Engine.Frame. Engine keeps the scene in static lists, so the assembly attribute turns off
 * parallel runs to keep tests from sharing it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scene is shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, each in the scene that the start builds.
public class JobTests
{
	/// <summary>
	/// Kept across scene loads: a destroyed GameObject compares equal to null through Object's ==
	/// operator, and AreaButtonLoadsItsScene relies on that.
	/// </summary>
	readonly GameObject player;
	/// <summary>
	/// Read once in the constructor; tests that call Area.Open again read CharacterControl.instance
	/// afresh instead of this field.
	/// </summary>
	readonly CharacterControl control;

	public JobTests()
	{
		Area.Open();
		Area.Run(Area.FrameTime);
		player = GameObject.Find("Player");
		control = CharacterControl.instance;
	}

	/// <summary>
	/// Slider clamps its value to 0..1, so a full orb reads exactly 1. A name that Find does not
	/// know gives null and then a NullReferenceException.
	/// </summary>
	static float Orb(string name) => GameObject.Find(name).GetComponent<Slider>().value;

	/// <summary>
	/// Searches the unit and its whole child tree, and returns null instead of throwing when no
	/// part has the name, so a test can assert that a part is gone.
	/// </summary>
	static Transform Child(Component unit, string name) => unit.GetComponentsInChildren<Transform>().FirstOrDefault(child => child.name == name);

	[Fact]
	public void StartPrintsTheHudWhileTheEnemyStrikes()
	{
		// The console writer is swapped around Area.Main and then put back, so the printed HUD
		// lines can be counted; the split drops blank lines.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Area.Main();
		Console.SetOut(console);
		string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(12, lines.Length);
		Assert.Contains("health orb 1.00  mana orb 1.00  level 1  experience bar 0.00  nearest enemy", lines[0]);
		Assert.Contains("health orb 0.00", lines[^1]);
	}

	[Theory]
	[InlineData("Area01Button", 0)]
	[InlineData("Area02Button", 1)]
	[InlineData("Area03Button", 2)]
	public void AreaButtonLoadsItsScene(string button, int buildIndex)
	{
		// Invoking the listeners is the click. The scene load has to finish inside it, because the
		// assertions follow with no frame run.
		GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
		Assert.Equal(buildIndex, SceneManager.GetActiveScene().buildIndex);
		// LoadScene removed the old scene's objects, so the Player captured in the constructor
		// reads as null while Find returns the new scene's Player.
		Assert.True(player == null);
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void HealthRefillsToMaxAndDeathPlaysOnce()
	{
		CharacterHealth health = control.characterHealth;
		// With refilling on, one second takes health from 50 to 55, about five points a second,
		// and the orb shows 55 of 100.
		health.currentHealth = 50;
		health.refilling = true;
		Area.Run(1);
		Assert.Equal(55, health.currentHealth, 1);
		Assert.Equal(0.55, Orb("HealthOrb"), 2);
		// From 99, a second of refill would pass 100, so health must stop at the maximum.
		health.currentHealth = 99;
		Area.Run(1);
		Assert.Equal(100, health.currentHealth);

		health.refilling = false;
		// Set through the property this time, not the field; one frame later the character counts
		// as dead.
		health.CurrentHealth = -10;
		Area.Run(Area.FrameTime);
		Assert.True(health.isDead);
		Assert.Same(control.characterAudio.death[0], control.speakSource.clip);
		Assert.True(control.speakSource.isPlaying);
		// The second death sound is expected to start between 1.5 s and 1.7 s after death: there
		// is no clip at 1.5 s, and it is playing by 1.7 s.
		Area.Run(1.5f);
		Assert.Null(control.actionSource.clip);
		Area.Run(0.2f);
		Assert.Same(control.characterAudio.death[1], control.actionSource.clip);
		Assert.True(control.actionSource.isPlaying);
		// A single died trigger across all these frames shows that death was handled once.
		Assert.Equal(new[] { "died" }, control.animator.triggers);
	}

	[Fact]
	public void ManaRefillsToMax()
	{
		CharacterResource mana = control.characterResource;
		// Mana refills about one point a second: 50 becomes 51 and the orb reads 0.51.
		mana.currentMana = 50;
		Area.Run(1);
		Assert.Equal(51, mana.currentMana, 1);
		Assert.Equal(0.51, Orb("ManaOrb"), 2);
		// 99.5 plus a second of refill would pass 100, so mana must clamp at the maximum.
		mana.currentMana = 99.5f;
		Area.Run(1);
		Assert.Equal(100, mana.currentMana);
		Assert.Equal(1, Orb("ManaOrb"));
	}

	[Fact]
	public void ExperienceLevelsUpCarryingTheSurplus()
	{
		control.characterHealth.currentHealth = 40;
		// 450 experience at level 1 reaches level 2 with 350 left, a cost of 100; the bar then
		// shows 350 of the next level's 400, and health refills to full.
		control.characterLevel.CurrExp = 450;
		Assert.Equal(350, control.characterLevel.CurrExp);
		Assert.Equal("2", GameObject.Find("CharLevel").GetComponent<Text>().text);
		Assert.Equal(350f / 400, Orb("ExperienceBar"));
		Assert.Equal(100, control.characterHealth.currentHealth);
		Assert.True(player.GetComponent<ParticleSystem>().isPlaying);
		Assert.Same(control.characterAudio.levelUp, control.levelSource.clip);
		Assert.True(control.levelSource.isPlaying);
	}

	[Fact]
	public void SkillPointsSetDamageManaAndHealth()
	{
		CharacterLevel level = control.characterLevel;
		// Four strength points give 70 damage. Two intelligence points raise maximum mana to 110,
		// and the current 150 is cut down to it.
		level.Strength = 4;
		Assert.Equal(70, player.GetComponent<CharacterFighterControl>().damage);
		control.characterResource.currentMana = 150;
		level.Intelligence = 2;
		Assert.Equal(110, control.characterResource.maxMana);
		Assert.Equal(110, control.characterResource.currentMana);
		// Vitality 4, then health 120, then vitality 1: maximum health falls to 105 and current
		// health is cut to match. Spending 4 + 2 + 1 and keeping 3 implies a pool of 10.
		level.Vitality = 4;
		control.characterHealth.CurrentHealth = 120;
		level.Vitality = 1;
		Assert.Equal(105, control.characterHealth.maxHealth);
		Assert.Equal(105, control.characterHealth.currentHealth);
		Assert.Equal(3, level.PointsLeft);
	}

	[Fact]
	public void OpenButtonShowsWhilePointsAreLeft()
	{
		// The click creates SkillDistributor at once; the open button is gone after one frame.
		GameObject.Find("OpenSkillDistributorButton").GetComponent<Button>().onClick.Invoke();
		Assert.NotNull(GameObject.Find("SkillDistributor"));
		Area.Run(Area.FrameTime);
		Assert.Null(GameObject.Find("OpenSkillDistributorButton"));

		// In a fresh area, spending the whole pool of 10 on Strength also removes the button after
		// a frame, without the distributor being opened.
		Area.Open();
		CharacterControl.instance.characterLevel.Strength = 10;
		Area.Run(Area.FrameTime);
		Assert.Null(GameObject.Find("OpenSkillDistributorButton"));
	}

	[Fact]
	public void QuestIsPickedUpProgressedAndHandedIn()
	{
		CharacterQuesting questing = control.characterQuesting;
		// After fourteen kills the text shows 14/15; two more kills still give 15, so progress
		// stops at the goal.
		questing.PickUpQuestById(0);
		Assert.Equal(CharacterQuesting.QuestState.PickedUp, questing.GetQuestById(0));
		for (int kill = 0; kill < 14; kill++)
			questing.ProgressById(0);
		Assert.Equal("My very first quest in the woods.\nKill 15 Maw J Laygo.\nProgress: 14/15\n", questing.GenerateText());
		questing.ProgressById(0);
		questing.ProgressById(0);
		Assert.Equal(CharacterQuesting.QuestState.Completed, questing.GetQuestById(0));
		Assert.Equal(15, questing.questProgress[0]);
		// Handing in clears the quest text and grants enough experience to reach level 4 with 100
		// left over.
		questing.CompleteQuestById(0);
		Assert.Equal(CharacterQuesting.QuestState.Done, questing.GetQuestById(0));
		Assert.Equal("", questing.GenerateText());
		Assert.Equal("4", GameObject.Find("CharLevel").GetComponent<Text>().text);
		Assert.Equal(100, control.characterLevel.CurrExp);

		// In a fresh area the quest is never picked up: kills are still counted, but the state
		// stays None.
		Area.Open();
		Area.Run(Area.FrameTime);
		questing = CharacterControl.instance.characterQuesting;
		for (int kill = 0; kill < 15; kill++)
			questing.ProgressById(0);
		Assert.Equal(15, questing.questProgress[0]);
		Assert.Equal(CharacterQuesting.QuestState.None, questing.GetQuestById(0));
	}

	[Fact]
	public void QuestGiverMarksFollowTheQuest()
	{
		desertedMawJLaygoController giver = GameObject.Find("Deserted Maw J Laygo").GetComponent<desertedMawJLaygoController>();
		// Each mark has a world sprite and a minimap sprite, and both are expected to switch
		// together.
		SpriteRenderer[] exclamation = { Child(giver, "ExclamationMark").GetComponent<SpriteRenderer>(), Child(giver, "ExclamationMarkMinimap").GetComponent<SpriteRenderer>() };
		SpriteRenderer[] question = { Child(giver, "QuestionMark").GetComponent<SpriteRenderer>(), Child(giver, "QuestionMarkMinimap").GetComponent<SpriteRenderer>() };
		Assert.All(exclamation, mark => Assert.True(mark.enabled));
		Assert.All(question, mark => Assert.False(mark.enabled));
		// Pick-up shows gray question marks, the last kill turns them white and handing in hides
		// every mark; each change is checked only after a frame has run.
		control.characterQuesting.PickUpQuestById(0);
		Area.Run(Area.FrameTime);
		Assert.All(exclamation, mark => Assert.False(mark.enabled));
		Assert.All(question, mark => Assert.True(mark.enabled && mark.color.Equals(Color.gray)));
		for (int kill = 0; kill < 15; kill++)
			control.characterQuesting.ProgressById(0);
		Area.Run(Area.FrameTime);
		Assert.All(question, mark => Assert.True(mark.enabled && mark.color.Equals(Color.white)));
		control.characterQuesting.CompleteQuestById(0);
		Area.Run(Area.FrameTime);
		Assert.All(exclamation.Concat(question), mark => Assert.False(mark.enabled));

		giver.PlayGreet();
		Assert.Same(giver.greet, giver.GetComponent<AudioSource>().clip);
		Assert.True(giver.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void EnemyChasesStrikesAndWalksBack()
	{
		// After half a second the enemy walks, plays a walk sound and is more than one unit from
		// its start.
		maw_j_laygoController enemy = Area.enemies[0];
		Animator animator = enemy.GetComponent<Animator>();
		AudioSource source = enemy.GetComponent<AudioSource>();
		EnemyAudio sounds = enemy.GetComponent<EnemyAudio>();
		Vector3 start = enemy.transform.position;
		Area.Run(0.5f);
		Assert.True(animator.bools["isMoving"]);
		Assert.Contains(source.clip, sounds.walk);
		Assert.True(Vector3.Distance(start, enemy.transform.position) > 1);
		// Runs at most 600 frames until the first hit lands; one hit takes 45 health.
		for (int frame = 0; frame < 600 && control.characterHealth.currentHealth == 100; frame++)
			Area.Run(Area.FrameTime);
		Assert.Equal(55, control.characterHealth.currentHealth);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsTag("attack"));
		Assert.Contains(source.clip, sounds.hit);
		Assert.True(Vector3.Distance(player.transform.position, enemy.transform.position) < 4);
		// One hit a swing, whether frames fall twice in the window or skip it.
		Area.Run(0.5f);
		Assert.Equal(55, control.characterHealth.currentHealth);
		// At 1/15 s per frame, 45 frames make three seconds; the drop from 55 to 10 is exactly one
		// more hit at this coarser step.
		for (int frame = 0; frame < 45; frame++)
			Engine.Frame(1f / 15);
		Assert.Equal(10, control.characterHealth.currentHealth);

		// With the player far away, within eight seconds the enemy stops and is back within two
		// units of its start.
		player.transform.position = new Vector3(100, 0, 100);
		Area.Run(8);
		Assert.False(animator.bools["isMoving"]);
		Assert.True(Vector3.Distance(start, enemy.transform.position) <= 2);
	}

	[Fact]
	public void EnemyDiesOnce()
	{
		maw_j_laygoController enemy = Area.enemies[0];
		AudioSource[] sources = enemy.GetComponents<AudioSource>();
		EnemyAudio sounds = enemy.GetComponent<EnemyAudio>();
		// Zero health kills the enemy. Two frames later a heart sits half a unit above it, the
		// second death sound plays, the controller is off and the map dot is gone.
		enemy.GetComponent<EnemyHealth>().currentHealth = 0;
		Area.Run(2 * Area.FrameTime);
		Vector3 heart = GameObject.Find("Heart(Clone)").transform.position;
		Assert.Equal(enemy.transform.position + new Vector3(0, 0.5f, 0), heart);
		Assert.Same(sounds.death[1], sources[1].clip);
		Assert.True(sources[1].isPlaying);
		Assert.False(enemy.controller.enabled);
		Assert.Null(Child(enemy, "MapDot"));
		Area.Run(1.8f);
		Assert.Same(sounds.death[0], sources[0].clip);
		// The enemy must still exist about 9.3 s after death and be destroyed by about 10.3 s; its
		// Animator can still be read after that.
		Area.Run(7.5f);
		Assert.False(enemy == null);
		Area.Run(1);
		Assert.True(enemy == null);
		Assert.Equal(new[] { "died" }, enemy.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void HoverShowsUnitDetails()
	{
		maw_j_laygoController enemy = Area.enemies[0];
		// The outline is the Renderer on the child that carries Highlight, not on the enemy's
		// root.
		Renderer outline = enemy.GetComponentInChildren<Highlight>().GetComponent<Renderer>();
		// Hovering is driven with SendMessage, which calls OnMouseEnter on each MonoBehaviour of
		// the enemy object.
		enemy.gameObject.SendMessage("OnMouseEnter");
		Assert.True(outline.enabled);
		GameObject detail = GameObject.Find("UnitDetail");
		Assert.Equal("Maw J Laygo", detail.GetComponent<Text>().text);
		// After a frame the detail slider follows health: 60 reads 0.6, so this enemy's maximum
		// health is 100.
		enemy.GetComponent<EnemyHealth>().currentHealth = 60;
		Area.Run(Area.FrameTime);
		Assert.Equal(0.6, detail.GetComponent<Slider>().value, 3);
		// Leaving hides the outline, and once the frame's destroys have run, Find no longer
		// returns the panel.
		enemy.gameObject.SendMessage("OnMouseExit");
		Area.Run(Area.FrameTime);
		Assert.False(outline.enabled);
		Assert.Null(GameObject.Find("UnitDetail"));

		GameObject giver = GameObject.Find("Deserted Maw J Laygo");
		giver.SendMessage("OnMouseEnter");
		Assert.True(giver.GetComponentInChildren<Highlight>().GetComponent<Renderer>().enabled);
		Assert.Equal("Deserted Maw J Laygo", GameObject.Find("UnitDetail").GetComponent<Text>().text);
	}

	[Fact]
	public void CamerasFollowThePlayer()
	{
		// With the player at (3, 0, 4), the main camera sits at offset (0, 14, -10) and the
		// minimap camera 75 units above the player.
		player.transform.position = new Vector3(3, 0, 4);
		Area.Run(Area.FrameTime);
		Assert.Equal(new Vector3(3, 14, -6), GameObject.Find("Main Camera").transform.position);
		Assert.Equal(new Vector3(3, 75, 4), GameObject.Find("Minimap Camera").transform.position);
	}

	[Fact]
	public void SoundsComeFromTheirSets()
	{
		CharacterAudio audio = control.characterAudio;
		control.PlayPickUp();
		Assert.Same(audio.pickUp, control.speakSource.clip);
		Area.Run(1.1f);
		control.PlayNoEnergy();
		Assert.Contains(control.speakSource.clip, audio.noEnergy);
		Area.Run(0.5f);
		control.PlayNoEnergy();
		Area.Run(0.6f);
		Assert.False(control.speakSource.isPlaying);

		EnemyAudio enemyAudio = Area.enemies[0].GetComponent<EnemyAudio>();
		// Only set membership is checked, whichever clip each call picks.
		Assert.Contains(audio.PlayHit(), audio.hit);
		Assert.Contains(audio.PlayWalk(), audio.walk);
		Assert.Contains(enemyAudio.PlayHit(), enemyAudio.hit);
		Assert.Contains(enemyAudio.PlayWalk(), enemyAudio.walk);
	}
}

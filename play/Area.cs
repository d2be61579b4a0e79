// The start: plays the Unity engine's part on the stand-in. It builds the area's scene under the
// names the scripts look up, registers the prefabs and the scenes, and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Open must run first because it loads scene 0, and only then can Main's Find calls see the
/// Player, the bars and CharLevel; each pass of the loop adds one second of frames before printing.
/// </summary>
public static class Area
{
	public const float FrameTime = 1f / 60;
	/// <summary>
	/// Build clears and refills this list on every scene load, so controllers from a removed scene
	/// are not kept.
	/// </summary>
	public static readonly List<maw_j_laygoController> enemies = new();

	public static void Main()
	{
		Open();
		for (int second = 1; second <= 12; second++)
		{
			Run(1);
			Vector3 player = GameObject.Find("Player").transform.position;
			// Destroyed enemies compare equal to null and are filtered out, and Min throws on an
			// empty sequence, so at least one enemy must still exist.
			float nearest = enemies.Where(enemy => enemy != null).Min(enemy => Vector3.Distance(enemy.transform.position, player));
			// Each orb figure lies between 0 and 1, because the Slider setter clamps what it is
			// given.
			Console.WriteLine($"{second,2} s  health orb {Orb("HealthOrb"):0.00}  mana orb {Orb("ManaOrb"):0.00}  level {GameObject.Find("CharLevel").GetComponent<Text>().text}  experience bar {Orb("ExperienceBar"):0.00}  nearest enemy {nearest:0.0}");
		}
	}

	// Registers the prefabs and the three areas' scenes, then loads the first area.
	public static void Open()
	{
		// The object is built in the running scene first; RegisterPrefab then takes it and its
		// children out, so Find cannot see it and only Instantiate copies appear.
		GameObject unitDetail = Make("UnitDetail");
		unitDetail.AddComponent<Text>();
		unitDetail.AddComponent<Slider>();
		Engine.RegisterPrefab("UI/UnitDetail", unitDetail);
		GameObject openSkillDistributor = Make("OpenSkillDistributor");
		// The button is a child, so it leaves the scene with its parent, and clones copy it
		// without listeners.
		Make("OpenSkillDistributorButton", openSkillDistributor).AddComponent<Button>();
		Engine.RegisterPrefab("UI/OpenSkillDistributor", openSkillDistributor);
		Engine.RegisterPrefab("UI/SkillDistributor", Make("SkillDistributor"));
		Engine.RegisterPrefab("Heart", Make("Heart"));
		// The areas' own scenes are not written: this one layout stands in for each.
		for (int buildIndex = 0; buildIndex < 3; buildIndex++)
			Engine.RegisterScene(buildIndex, Build);
		// Build's behaviours get Awake at once and Start on the first Engine.Frame.
		SceneManager.LoadScene(0);
	}

	// Runs frames of 1/60 s for the given simulated time.
	public static void Run(float seconds)
	{
		// Rounding keeps the count exact whichever side of a whole number the float quotient
		// lands, for example 1 / 0.016666668 gives 60 frames.
		for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
			Engine.Frame(FrameTime);
	}

	/// <summary>
	/// This throws if the object or its Slider is missing; Build gives all three bars one.
	/// </summary>
	static float Orb(string name) => GameObject.Find(name).GetComponent<Slider>().value;

	static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
	{
		GameObject gameObject = new GameObject(name);
		// Position is a plain field, set directly and not offset by the parent.
		gameObject.transform.parent = parent?.transform;
		gameObject.transform.position = position;
		return gameObject;
	}

	// Blank one-second clips.
	static AudioClip[] Clips(string name, int count) =>
		Enumerable.Range(0, count).Select(i => AudioClip.Create(name + i, 44100, 1, 44100, false)).ToArray();

	// The hover outline: a Renderer, dark until Highlight lights it.
	static void Outline(GameObject unit)
	{
		GameObject outline = Make("Outline", unit);
		// Highlight reads the Renderer with GetComponent, so both must sit on this same object.
		outline.AddComponent<Renderer>().enabled = false;
		outline.AddComponent<Highlight>();
	}

	static void Build()
	{
		foreach (string bar in new[] { "HealthOrb", "ManaOrb", "ExperienceBar" })
			Make(bar).AddComponent<Slider>();
		Make("CharLevel").AddComponent<Text>();
		Make("GameManager").AddComponent<GameManager>();

		GameObject player = Make("Player");
		// Each AddComponent runs Awake at once, so CharacterControl's Awake runs before any of
		// these fields are set.
		CharacterControl control = player.AddComponent<CharacterControl>();
		control.characterHealth = player.AddComponent<CharacterHealth>();
		control.characterResource = player.AddComponent<CharacterResource>();
		control.characterLevel = player.AddComponent<CharacterLevel>();
		control.characterQuesting = player.AddComponent<CharacterQuesting>();
		control.characterMovement = player.AddComponent<CharacterMovement>();
		CharacterAudio audio = control.characterAudio = player.AddComponent<CharacterAudio>();
		// Each clip is 44100 samples at 44100 Hz, so AudioSource.isPlaying stays true for 1 s
		// after Play.
		audio.death = Clips("death", 2);
		audio.hit = Clips("hit", 2);
		audio.walk = Clips("walk", 2);
		audio.noEnergy = Clips("noEnergy", 2);
		audio.levelUp = Clips("levelUp", 1)[0];
		audio.pickUp = Clips("pickUp", 1)[0];
		player.AddComponent<CharacterFighterControl>();
		control.animator = player.AddComponent<Animator>();
		// GetComponent<AudioSource> on the player returns actionSource, the first of the three
		// added.
		control.actionSource = player.AddComponent<AudioSource>();
		control.speakSource = player.AddComponent<AudioSource>();
		control.levelSource = player.AddComponent<AudioSource>();
		player.AddComponent<ParticleSystem>();

		Make("Main Camera").AddComponent<MainCameraControl>();
		Make("Minimap Camera").AddComponent<MinimapCameraControl>();

		GameObject questGiver = Make("Deserted Maw J Laygo", null, new Vector3(6, 0, 6));
		questGiver.AddComponent<desertedMawJLaygoController>().greet = Clips("greet", 1)[0];
		questGiver.AddComponent<AudioSource>();
		foreach (string mark in new[] { "ExclamationMark", "ExclamationMarkMinimap", "QuestionMark", "QuestionMarkMinimap" })
			Make(mark, questGiver).AddComponent<SpriteRenderer>();
		Outline(questGiver);

		// The first stands near enough to the player to come for it.
		enemies.Clear();
		// From the player at the origin these stand 8, 50 and about 53.2 units away, and only the
		// first is inside the targetDistance of 12.
		foreach (Vector3 position in new[] { new Vector3(0, 0, -8), new Vector3(40, 0, 30), new Vector3(-35, 0, 40) })
		{
			GameObject enemy = Make("Maw J Laygo", null, position);
			maw_j_laygoController controller = enemy.AddComponent<maw_j_laygoController>();
			// A SimpleMove at speed 3 covers 0.05 units in one 1/60 s frame, with y zeroed.
			controller.controller = enemy.AddComponent<CharacterController>();
			controller.speed = 3;
			controller.followDistance = 1;
			controller.targetDistance = 12;
			enemy.AddComponent<EnemyHealth>();
			EnemyAudio enemyAudio = enemy.AddComponent<EnemyAudio>();
			enemyAudio.death = Clips("enemyDeath", 2);
			enemyAudio.hit = Clips("enemyHit", 2);
			enemyAudio.walk = Clips("enemyWalk", 2);
			enemy.AddComponent<AudioSource>();
			enemy.AddComponent<AudioSource>();
			// The attack clip: 72 frames at 24 fps.
			enemy.AddComponent<Animator>().stateLengths["attack"] = 3;
			Make("MapDot", enemy).AddComponent<SpriteRenderer>();
			Outline(enemy);
			enemies.Add(controller);
		}

		// Each area button's On Click, as the inspector wires it.
		GameObject area01 = Make("Area01Button"), area02 = Make("Area02Button"), area03 = Make("Area03Button");
		// The Button and the script share one object, and the listener is bound to that script
		// instance.
		area01.AddComponent<Button>().onClick.AddListener(area01.AddComponent<Area01Script>().OnClick);
		area02.AddComponent<Button>().onClick.AddListener(area02.AddComponent<Area02Script>().OnClick);
		area03.AddComponent<Button>().onClick.AddListener(area03.AddComponent<Area03Script>().OnClick);
	}
}

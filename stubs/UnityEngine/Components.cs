// A stand-in for the Unity engine: animation, audio, particles, movement and rendering, whose
// clocks run on frame time. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;

		public bool IsTag(string tag) => state == tag;
	}

	public class Animator : Behaviour
	{
		// The start gives each timed state its length in seconds; the default state has none.
		public readonly Dictionary<string, float> stateLengths = new();
		public readonly List<string> triggers = new();
		public readonly Dictionary<string, bool> bools = new();
		AnimatorStateInfo current;

		public void Play(string stateName) => current = new AnimatorStateInfo { state = stateName };

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;

		public void SetTrigger(string name) => triggers.Add(name);

		public void SetBool(string name, bool value) => bools[name] = value;

		// Once a state has run its length the animator is back in its default state.
		internal override void Tick(float deltaTime)
		{
			if (current.state == null || !stateLengths.TryGetValue(current.state, out float length))
				return;
			current.normalizedTime += deltaTime / length;
			if (current.normalizedTime >= 1)
				current = default;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		// A blank clip: only its length is kept.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float time = float.PositiveInfinity;

		public bool isPlaying => clip != null && time < clip.length;

		public void Play() => time = 0;

		internal override void Tick(float deltaTime) => time += deltaTime;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		// No particles are drawn, so there are none to clear.
		public void Clear() { }

		public void Play() => isPlaying = true;
	}

	public class CharacterController : Behaviour
	{
		// Moves on the ground plane; there is no ground to fall to.
		public void SimpleMove(Vector3 speed)
		{
			speed.y = 0;
			transform.position = transform.position + speed * Time.deltaTime;
		}
	}

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}
}

// A stand-in for the Unity engine: the UI components and events the scripts use. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new();

		public void AddListener(UnityAction call) => listeners.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		float fill;

		// Shown between empty and full.
		public float value { get => fill; set => fill = System.Math.Clamp(value, 0, 1); }
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick { get; private set; } = new();

		// A copy does not share the original's listeners.
		internal override Component Copy()
		{
			Button copy = (Button)base.Copy();
			copy.onClick = new();
			return copy;
		}
	}
}

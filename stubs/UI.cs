// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): the
// widgets keep their values and raise their events; nothing is drawn. Button.Press is a player's
// touch, as the start and the tests give it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> _calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { _calls.Add(call); }
		public void RemoveListener(UnityAction call) { _calls.Remove(call); }
		public void Invoke() { foreach (UnityAction call in _calls.ToList()) call(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in _calls.ToList()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = new Color(1, 1, 1);
		public Material material { get; set; }
	}

	public class Text : Graphic { public string text { get; set; } = ""; }
	public class Image : Graphic { public Sprite sprite { get; set; } }

	public class Selectable : UIBehaviour { public bool interactable { get; set; } = true; }

	public class Button : Selectable
	{
		public UnityEvent onClick { get; } = new UnityEvent();

		/// <summary>A touch: only an active, enabled and interactable button clicks.</summary>
		public bool Press()
		{
			if (!gameObject.activeInHierarchy || !enabled || !interactable) return false;
			onClick.Invoke();
			return true;
		}
	}

	public class InputField : Selectable { public string text { get; set; } = ""; }

	public class Toggle : Selectable
	{
		bool _isOn;
		ToggleGroup _group;
		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

		public ToggleGroup group
		{
			get { return _group; }
			set { _group?._toggles.Remove(this); _group = value; _group?._toggles.Add(this); }
		}

		/// <summary>Turning one on turns the others of its group off first.</summary>
		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if (_isOn == value) return;
				_isOn = value;
				if (value && _group != null)
					foreach (Toggle other in _group._toggles.Where(t => t != this)) other.isOn = false;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> _toggles = new List<Toggle>();
		public IEnumerable<Toggle> ActiveToggles() { return _toggles.Where(t => t.isOn); }
	}
}

// A plain stand-in for Unity's UI (UnityEngine.UI), not the real one: an Image and a Text hold
// what they would show; nothing is drawn.
using System;

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color32 color = new Color32(255, 255, 255, 255);
		public Sprite sprite;
		float fill = 1;
		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp(value, 0, 1);
		}
	}

	public class Text : Behaviour {
		public string text = "";
		public Color32 color = new Color32(255, 255, 255, 255);
	}
}

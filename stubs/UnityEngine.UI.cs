// Stand-in for Unity's UI (namespace UnityEngine.UI): the components' values only, no drawing.
using System;

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		private float fill = 1;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Math.Clamp(value, 0f, 1f); }
		}
	}

	public class RawImage : Graphic
	{
		public Texture2D texture;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}
}

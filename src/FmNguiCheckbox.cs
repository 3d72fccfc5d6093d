/*
 * Wraps an NGUI toggle and two labels so a title, a description and a checked state can be read
 * and set as plain properties, each going straight to its assigned component.
 */
using UnityEngine;

namespace LorroMex.PlatformHelper
{
	[RequireComponent(typeof(BoxCollider))]
	public class FmNguiCheckbox : MonoBehaviour
	{
		public UILabel labelTitle;
		public UILabel labelDescription;
		public UIToggle toggle;

		public string Title
		{
			get { return labelTitle.text; }
			set { labelTitle.text = value; }
		}

		public string Description
		{
			get { return labelDescription.text; }
			set { labelDescription.text = value; }
		}

		public bool Value
		{
			get { return toggle.value; }
			set { toggle.value = value; }
		}
	}
}

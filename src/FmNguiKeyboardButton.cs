/*
 * Defines a serializable key description and a keyboard key component created from the
 * "KeyboardButton" prefab. Every Create overload ends in the one taking both colors. That overload
 * caches the prefab's UIButton, UILabel and UI camera, sets the text, colors, sound flag and
 * callback, disables keys whose shown text is empty, and scales the sprite. Each frame, Update
 * tests for a click through the cached camera, then plays a sound and invokes the callback;
 * ButtonClicked, when called, only plays a sound. The color setters treat black as "keep the
 * prefab color".
 */
using System;
using LorroMex;
using LorroMex.Sound;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
	/// <summary>
	/// Black in either color leaves the prefab's color, because the button's color setters ignore
	/// black.
	/// </summary>
	[Serializable]
	public class FmNguiKeyboardButtonDef
	{
		public int Id;
		public string TextToSend;
		public string TextToShow;
		public bool PlayClickSound = true;
		public Color ForeColor = Color.black;
		public Color BackColor = Color.black;
	}

	public class FmNguiKeyboardButton : MonoBehaviour
	{
		public delegate void KeyboardButtonClickedDelegate(FmNguiKeyboardButton button);

		private const string prefabId = "KeyboardButton";

		private KeyboardButtonClickedDelegate clickCallback;

		private Camera myCamera;

		private UILabel textLabel;

		private UIButton button;

		/// <summary>
		/// Stays 0 unless a caller sets it.
		/// </summary>
		private int id;

		private bool playClickSound = true;

		private string textToSend = string.Empty;

		private Color foreColor = Color.black;

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string TextToSend
		{
			get { return textToSend; }
			set { textToSend = value; }
		}

		public string TextToShow
		{
			get { return textLabel.text; }
			set { textLabel.text = value; }
		}

		public Color ForeColor
		{
			get
			{
				if (textLabel != null)
				{
					return textLabel.color;
				}
				return Color.black;
			}
			set { SetForeColor(value); }
		}

		public Color BackColor
		{
			get { return button.defaultColor; }
			set { SetBackColor(value); }
		}

		public static FmNguiKeyboardButton Create(GameObject parent, string textToShow, string textToSend, bool playClickSound, float scaling, KeyboardButtonClickedDelegate clickCallback)
		{
			return Create(parent, Color.black, textToShow, textToSend, playClickSound, scaling, clickCallback);
		}

		public static FmNguiKeyboardButton Create(GameObject parent, string textToShow, string textToSend, bool playClickSound, KeyboardButtonClickedDelegate clickCallback)
		{
			return Create(parent, Color.black, textToShow, textToSend, playClickSound, 1f, clickCallback);
		}
		
		public static FmNguiKeyboardButton CreateInvisible(GameObject parent)
		{
			return CreateInvisible(parent, 1f);
		}

		public static FmNguiKeyboardButton CreateInvisible(GameObject parent, float scaling)
		{
			// Empty shown text makes Create disable the key, and SetBackColor uses white as its
			// disabled color; with no sound and no callback, a click does nothing.
			return Create(parent, Color.white, string.Empty, string.Empty, false, scaling, null);
		}

		public static FmNguiKeyboardButton Create(GameObject parent, Color color, string textToShow,
		                                          string textToSend, bool playClickSound,
		                                          KeyboardButtonClickedDelegate clickCallback)
		{
			return Create(parent, color, textToShow, textToSend, playClickSound, 1f, clickCallback);
		}

		public static FmNguiKeyboardButton Create(GameObject parent, Color backColor, string textToShow,
		                                          string textToSend, bool playClickSound, float scaling, KeyboardButtonClickedDelegate clickCallback)
		{
			return Create(parent, Color.black, backColor, textToShow, textToSend, playClickSound, scaling, clickCallback);
		}

		public static FmNguiKeyboardButton Create(GameObject parent, Color foreColor, Color backColor, string textToShow,
		                                          string textToSend, bool playClickSound, float scaling, KeyboardButtonClickedDelegate clickCallback)
		{
			// Returns null when the prefab fails to load, so callers can receive null.
			var script = FmLoadPrefab.LoadPrefabWithScript<FmNguiKeyboardButton>(parent, prefabId, true);
			if (script == null)
			{
				return null;
			}
			script.Script.button = script.PrefabRoot.GetComponentInChildren<UIButton>();
			script.Script.textLabel = script.PrefabRoot.GetComponentInChildren<UILabel>();
			// textLabel must be cached before this line, which writes to it, and TextToShow must
			// be set before BackColor, because SetBackColor reads it to decide the disabled color.
			script.Script.TextToShow = textToShow;
			script.Script.clickCallback = clickCallback;
			script.Script.TextToSend = textToSend;
			script.Script.playClickSound = playClickSound;
			script.Script.BackColor = backColor;
			script.Script.ForeColor = foreColor;
			if (textToShow == string.Empty)
			{
				script.Script.button.isEnabled = false;
			}

			// Both 0 and 1 leave the size unchanged; for example, 1.5 turns a 60 by 40 sprite into
			// 90 by 60, with fractions truncated.
			if (scaling != 0 && scaling != 1)
			{
				var sprite = script.PrefabRoot.GetComponentInChildren<UISprite>();
				sprite.width = (int)(sprite.width * scaling);
				sprite.height = (int)(sprite.height * scaling);
			}

			// The camera under the enclosing UIRoot is what Update uses for click tests.
			var uiRoot = script.Script.gameObject.GetComponentInParent<UIRoot>();
			script.Script.myCamera = uiRoot.GetComponentInChildren<Camera>();
			return script.Script;
		}

		#region MonoBehaviour

		private void Update()
		{
			// Plays "textButtonDown" at volume 1 before invoking the callback.
			if (FmMouse.IsGameObjectClicked(myCamera, gameObject))
			{
				if (playClickSound)
				{
					FmAudioPlayer.Play(EFmAudioChannel.MiscGame, "textButtonDown", 1f);
				}
				if (clickCallback != null)
				{
					clickCallback(this);
				}
			}
		}
		#endregion
		#region Callbacks

		public void ButtonClicked()
		{
			if (playClickSound)
			{
				FmAudioPlayer.Play(EFmAudioChannel.MiscGame, "textButtonUp", 1f);
			}
		}
		#endregion

		#region ColorHandling

		public void SetForeColor(Color foreColor)
		{
			// Passing black leaves the label's current color in place.
			if (foreColor != Color.black)
			{
				textLabel.color = foreColor;
			}
		}

		public void SetBackColor(Color backColor)
		{
			if (backColor != Color.black)
			{
				button.defaultColor = backColor;
			}
			// Hover and pressed colors come from the resulting default color with factors 0.8 and
			// 0.6, so they follow the prefab color even when black was passed.
			button.hover = FmUnityColor.ChangeBrightness(button.defaultColor, 0.8f);
			button.pressed = FmUnityColor.ChangeBrightness(button.defaultColor, 0.6f);
			// Only empty keys get a disabled color, and it takes the raw argument even when that
			// is black.
			if (this.TextToShow == string.Empty)
			{
				button.disabledColor = backColor;
			}
		}
		#endregion

	}
}

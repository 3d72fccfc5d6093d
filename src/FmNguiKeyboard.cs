/*
 * Builds an on-screen character keyboard inside an NGUI table and edits TargetLabel's text. Start
 * calls Create, which spawns the character keys, optional filler keys and the additional keys in
 * that order; SetChars then labels the character keys, using A to Z by default. Character and
 * custom keys append text, a key shown as "entf" deletes the last character, and a key shown as
 * "enter" reports the text through FinishedCallback. Update repeats the table layout during the
 * first ten frames.
 */
using System.Collections.Generic;
using LorroMex;
using UnityEngine;

namespace LorroMex.PlatformHelper
{

	public class FmNguiKeyboard : MonoBehaviour
	{
		public delegate void FinishedCallbackDelegate(string input);
		public delegate void AdditionalButtonClickedDelegate(int id, string input);
		public delegate void TextChangedDelegate(string input);

		private const string prefabId = "CharKeyboard";

		private FinishedCallbackDelegate finishedCallback;
		private AdditionalButtonClickedDelegate additionalButtonPressedCallback;
		private TextChangedDelegate textChanged;

		private List<char> chars;
		/// <summary>
		/// Counts down the frames in which Update re-runs the table layout and position correction.
		/// </summary>
		private int numUpdates = 10;

		private List<FmNguiKeyboardButton> charButtons = new List<FmNguiKeyboardButton>();
		private List<FmNguiKeyboardButton> allButtons = new List<FmNguiKeyboardButton>();
		public UILabel TargetLabel;
		public UITable ButtonContainer;

		public float buttonScaling = 1f;

		public int NumCharButtons = 12;
		public int NumColumns = 5;
		public bool PlayClickSound = true;
		public int MaxInputLength;
		public bool CreateEmptyButtons = true;
		public bool FirstCharToUpper;
		public FmNguiKeyboardButtonDef[] AdditionalKeys;

		public FinishedCallbackDelegate FinishedCallback
		{
			get { return finishedCallback; }
			set { finishedCallback = value; }
		}

		public AdditionalButtonClickedDelegate AdditionalButtonPressedCallback
		{
			get { return additionalButtonPressedCallback; }
			set { additionalButtonPressedCallback = value; }
		}

		public TextChangedDelegate TextChanged { 
			get { return textChanged;}
			set { textChanged = value; }
		}

		/// <summary>
		/// The current Value in the TargetLabel. Empty if TargetLabel is not set
		/// </summary>
		public string EditString
		{
			get
			{
				if (TargetLabel != null)
				{
					return TargetLabel.text;
				}
				return string.Empty;
			}
			set
			{
				if (TargetLabel != null)
				{
					TargetLabel.text = value;
				}
			}
		}

		#region MonoBehaviour
		public void Start()
		{
			Create();
			// If SetChars was called before Start, the characters it stored are applied here to
			// the newly created keys; otherwise A to Z is used.
			if (chars == null)
			{
				chars = new List<char>();
				chars.AddRange("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray());
			}
			SetChars(chars);
		}

		public void Update()
		{
			if (numUpdates > 0)
			{
				ButtonContainer.Reposition();
				CorrectTheTablePosition();
				numUpdates--;
			}
		}

		#endregion

		/// <summary>
		/// A key shows the given case but sends lowercase, so 'A' shows "A" and sends "a". Keys
		/// beyond the end of the list get empty text, which AppendText ignores, and characters
		/// beyond the key count are dropped.
		/// </summary>
		public void SetChars(List<char> chars)
		{
			this.chars = chars;
			for (int i = 0; i < charButtons.Count; i++)
			{
				var button = charButtons[i];
				if (i < chars.Count)
				{
					button.TextToSend = char.ToLower(chars[i]).ToString();
					button.TextToShow = chars[i].ToString();
				}
				else
				{
					button.TextToSend = string.Empty;
					button.TextToShow = string.Empty;
				}
			}
		}

		public void ClearInput()
		{
			if (TargetLabel != null)
			{
				TargetLabel.text = string.Empty;
			}
		}

		/// <summary>
		/// Returns the first match in creation order; only custom additional keys get an Id
		/// assigned, so id 0 matches the first character key.
		/// </summary>
		public FmNguiKeyboardButton FindKeyboardButton(int id)
		{
			foreach (var button in allButtons)
			{
				if (button.Id == id)
				{
					return button;
				}
			}
			return null;
		}

		#region Callbacks

		/// <summary>
		/// Example: 12 character keys plus 3 extra keys with 5 columns gives 3 rows and 0 fillers.
		/// With 2 extra keys there are 14 buttons, 3 rows and 1 filler, which stands before the extra
		/// keys at the end of the third row.
		/// </summary>
		protected void Create()
		{
			var deleteColor = FmUnityColor.Create(236, 160, 132);
			var readyColor = FmUnityColor.Create(170, 197, 0);
			ButtonContainer.columns = NumColumns;
			int buttonCount = NumCharButtons;
			if (AdditionalKeys != null)
			{
				buttonCount += AdditionalKeys.Length;
			}
			var numRows = Mathf.CeilToInt((float)buttonCount / NumColumns);
			var numInvisibles = numRows * NumColumns - buttonCount;
			// Without fillers, the additional keys follow the character keys directly in the table
			// order.
			if (!CreateEmptyButtons)
			{
				numInvisibles = 0;
			}
			for (int i = 0; i < NumCharButtons; i++)
			{
				var button = FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "-", "-", PlayClickSound, buttonScaling, AppendText);
				charButtons.Add(button);
				allButtons.Add(button);
			}
			for (int i = 0; i < numInvisibles; i++)
			{
				allButtons.Add(FmNguiKeyboardButton.CreateInvisible(ButtonContainer.gameObject, buttonScaling));
			}
			if (AdditionalKeys != null)
			{
				foreach (var keyDef in AdditionalKeys)
				{
					FmNguiKeyboardButton additionalButton = null;
					// Matching on the shown text ignores case. These two keys get a translated
					// label and a fixed color, and the definition's Id, TextToSend and click-sound
					// setting are not used.
					if (keyDef.TextToShow.ToLower() == "entf")
					{
						additionalButton = FmNguiKeyboardButton.Create(ButtonContainer.gameObject, deleteColor, LocCommonGame.Translated.Del,
						                            string.Empty, true, buttonScaling, DeleteLastChar);
					}
					else if (keyDef.TextToShow.ToLower() == "enter")
					{
						additionalButton = FmNguiKeyboardButton.Create(ButtonContainer.gameObject, readyColor, LocCommon.Translated.ButtonReady,
						                            string.Empty, false, buttonScaling, Finished);
					}
					else
					{
						// Custom keys append their TextToSend and then report their Id through
						// AdditionalButtonPressed.
						additionalButton = FmNguiKeyboardButton.Create(ButtonContainer.gameObject, keyDef.BackColor, keyDef.TextToShow, keyDef.TextToSend, keyDef.PlayClickSound, buttonScaling, AdditionalButtonPressed);
						additionalButton.Id = keyDef.Id;
					}
					allButtons.Add(additionalButton);
				}
			}
			ButtonContainer.Reposition();
			CorrectTheTablePosition();
		}

		private void OnTextChanged(string text)
		{
			if (textChanged != null)
			{
				textChanged(text);
			}
		}

		private void AppendText(FmNguiKeyboardButton button)
		{
			string text = button.TextToSend;
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			// A MaxInputLength of 0 or less means no limit; with a limit of 5, presses are ignored
			// once the label holds 5 characters.
			if (MaxInputLength > 0 && TargetLabel.text.Length >= MaxInputLength)
			{
				return;
			}
			// The whole sent string is uppercased while the label is empty, so the lowercase "a"
			// from SetChars becomes "A" as the first character.
			if (TargetLabel.text.Length == 0 && FirstCharToUpper && text.Length > 0)
			{
				text = text.ToUpper();
			}
			TargetLabel.text = TargetLabel.text + text;
			OnTextChanged(TargetLabel.text);
		}

		private void DeleteLastChar(FmNguiKeyboardButton button)
		{
			if (TargetLabel.text.Length > 0)
			{
				TargetLabel.text = TargetLabel.text.Remove(TargetLabel.text.Length - 1);
			}
			// The change notification fires even when there was nothing to delete.
			OnTextChanged(TargetLabel.text);
		}

		private void Finished(FmNguiKeyboardButton button)
		{
			if (FinishedCallback != null)
			{
				// The callback receives null when no TargetLabel is set.
				string text = null;
				if (TargetLabel != null)
				{
					text = TargetLabel.text;
				}

				FinishedCallback(text);
			}
		}

		private void AdditionalButtonPressed(FmNguiKeyboardButton button)
		{
			// The key's text is appended first, so the callback receives the label text including
			// it, unless the length limit blocked it.
			AppendText(button);
			if (AdditionalButtonPressedCallback != null)
			{
				string text = null;
				if (TargetLabel != null)
				{
					text = TargetLabel.text;
				}
				AdditionalButtonPressedCallback(button.Id, text);
			}
		}

		private void CorrectTheTablePosition()
		{
			var t = ButtonContainer.transform.localPosition;
			// Only x changes: a padding.x of 4 puts the table at x = -4, and y and z stay as they
			// were.
			t.x = -ButtonContainer.padding.x;
			ButtonContainer.transform.localPosition = t;
		}
		#endregion
	}
}

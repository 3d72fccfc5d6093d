/*
 * Builds a fixed numeric keypad inside an NGUI table and edits TargetLabel's text. Start calls
 * Create, which spawns digit keys 1 to 9 and 0, three filler keys, a delete key and a ready key in
 * that order, then lays out the table and moves it to its parent's origin. Digits append their
 * text, delete removes the last character, and ready passes the label text to FinishedCallback.
 * Unlike the character keyboard, it has no length limit and no change notification.
 */
using LorroMex;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
	public class FmNguiNumericKeyboard : MonoBehaviour
	{
		public delegate void FinishedCallbackDelegate(string input);

		private const string prefabId = "NumericKeyboard";

		private FinishedCallbackDelegate finishedCallback;

		public UILabel TargetLabel;

		public UITable ButtonContainer;

		public FinishedCallbackDelegate FinishedCallback
		{
			get { return finishedCallback; }
			set { finishedCallback = value; }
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
		}

		#endregion

		#region Callbacks

		private void Create()
		{
			var deleteColor = FmUnityColor.Create(236, 160, 132);
			var readyColor = FmUnityColor.Create(170, 197, 0);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "1", "1", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "2", "2", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "3", "3", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "4", "4", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "5", "5", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "6", "6", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "7", "7", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "8", "8", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "9", "9", true, AppendText);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, "0", "0", true, AppendText);
			// The three fillers come between 0 and the function keys, so delete and ready come
			// after them in the table order.
			FmNguiKeyboardButton.CreateInvisible(ButtonContainer.gameObject);
			FmNguiKeyboardButton.CreateInvisible(ButtonContainer.gameObject);
			FmNguiKeyboardButton.CreateInvisible(ButtonContainer.gameObject);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, deleteColor, LocCommonGame.Translated.Del,
			                            string.Empty, true, DeleteLastChar);
			FmNguiKeyboardButton.Create(ButtonContainer.gameObject, readyColor, LocCommon.Translated.ButtonReady,
			                            string.Empty, false, Finished);
			ButtonContainer.Reposition();
			// After the layout, the container is reset to its parent's local origin.
			ButtonContainer.gameObject.transform.localPosition = Vector3.zero;
		}

		private void AppendText(FmNguiKeyboardButton button)
		{
			// Appends on every press with no length check.
			TargetLabel.text = TargetLabel.text + button.TextToSend;
		}

		private void DeleteLastChar(FmNguiKeyboardButton button)
		{
			if (TargetLabel.text.Length > 0)
			{
				TargetLabel.text = TargetLabel.text.Remove(TargetLabel.text.Length - 1);
			}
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

		#endregion
	}
}

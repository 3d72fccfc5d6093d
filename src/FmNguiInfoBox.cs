/*
 * Shows one popup info box from the "InfoBoxComplete" prefab, closing any open ones first, and
 * fills in its header and body labels. The box closes when pressed or, if a time limit in seconds
 * was given, once Update sees the deadline pass. Closing destroys the prefab root, and OnDestroy
 * then runs the destroy callback unless a level is loading or the application is quitting.
 */
using System;
using LorroMex.Helper;
using LorroMex.PlatformHelper.Tweening;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
	public class FmNguiInfoBox : MonoBehaviour
	{
		private const string prefabId = "InfoBoxComplete";

		private GameObject root;
		private Callback destroyCallback;

		/// <summary>
		/// MaxValue means "never close automatically"; Update compares against this value every
		/// frame.
		/// </summary>
		private DateTime closeTime = DateTime.MaxValue;

		#region init

		public static void ShowInfoBox(string headerText, string infoText)
		{
			ShowInfoBox(headerText, infoText, null, 0);
		}

		public static void ShowInfoBox(string headerText, string infoText, Callback destroyCallback)
		{
			ShowInfoBox(headerText, infoText, destroyCallback, 0);
		}

		public static void ShowInfoBox(string headerText, string infoText, Callback destroyCallback, int timeLimit)
		{
			ShowInfoBox(headerText, infoText, destroyCallback, timeLimit, 0);
		}

		public static void ShowInfoBox(string headerText, string infoText, Callback destroyCallback, int timeLimit, int yOffset)
		{
			CloseAll();
			var script = FmLoadPrefab.LoadPrefabWithScript<FmNguiInfoBox>(prefabId);
			if (script == null)
			{
				return;
			}

			script.Script.root = script.PrefabRoot;
			script.Script.destroyCallback = destroyCallback;
			// The object is found by the name "InfoBox" anywhere in the scene; for example, a
			// yOffset of 50 adds 50 to its local y.
			if (yOffset != 0)
			{
				var infoBox = GameObject.Find("InfoBox");
				if (infoBox != null)
				{
					var t = infoBox.transform.localPosition;
					t.y += yOffset;
					infoBox.transform.localPosition = t;
				}
			}
			if (timeLimit > 0)
			{
				// For example, timeLimit 5 closes the box on the first frame that comes more than
				// five seconds after this call.
				script.Script.closeTime = DateTime.Now.AddSeconds(timeLimit);
			}

			FmUILabel.SetText(script.Script.gameObject, "InfoText", infoText);
			FmUILabel.SetText(script.Script.gameObject, "HeaderText", headerText);
		}

		public static void CloseAll()
		{
			FmGameObject.DestroyAllObjectsInScene(prefabId);
		}

		private void Close()
		{
			if (root != null)
			{
				Destroy(root);
				root = null;
			}
		}

		#endregion
		#region MonoBehaviour

		private void Start()
		{
			TweenPopupAnimation.AnimateOpening(gameObject);
		}
		#endregion

		#region Callbacks

		public void OnPress(bool isDown)
		{
			Close();
		}

		private void OnApplicationQuit()
		{
			destroyCallback = null;
		}

		private void OnDestroy()
		{
			// During a level load the destroy callback is skipped.
			if (Application.isLoadingLevel)
			{
				return;
			}
			root = null;
			if (destroyCallback != null)
			{
				destroyCallback.Invoke();
			}
		}

		private void Update()
		{
			if (DateTime.Now > closeTime)
			{
				// Resetting to MaxValue before closing keeps later frames from calling Close
				// again.
				closeTime = DateTime.MaxValue;
				Close();
			}
		}
		#endregion

	}
}

/*
 * Routes the Escape key to the most recently started handler. Each FmNguiEscHandler puts itself at
 * the front of one shared static list in Start and takes itself out in OnDestroy. On each Escape
 * key release, every live handler asks that list to run its callback, but only the handler at
 * index 0 succeeds. Register loads an "EscHandler" prefab under a parent object and attaches the
 * callback to it.
 */
using System.Collections.Generic;
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
	public class FmNguiEscHandler : MonoBehaviour
	{
		private Callback callback;

		public Callback Callback
		{
			get { return callback; }
			set { callback = value; }
		}

		public static bool Register(GameObject parentObject, Callback callback)
		{
			var script = FmLoadPrefab.LoadPrefabWithScript<FmNguiEscHandler>(parentObject, "EscHandler");
			if (script == null)
			{
				return false;
			}
			script.Script.Callback = callback;

			return true;
		}

		private void Update()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				FmNguiEscHandlerStack.RunCallback(this);
			}
		}

		#region MonoBehaviour

		public void Start()
		{
			FmNguiEscHandlerStack.Register(this);
		}

		public void OnDestroy()
		{
			FmNguiEscHandlerStack.Remove(this);
		}

		#endregion
	}

	internal class FmNguiEscHandlerStack
	{
		private static bool debug = false;
		private static List<FmNguiEscHandler> handlerStack = new List<FmNguiEscHandler>();

		internal static void Register(FmNguiEscHandler handler)
		{
			FmDebug.LogMethodStart(debug);
			// Inserting at index 0 makes the newest handler the one that answers Escape; once it
			// is destroyed, the next older handler moves back to the front.
			handlerStack.Insert(0, handler);
		}

		internal static void Remove(FmNguiEscHandler handler)
		{
			FmDebug.LogMethodStart(debug);
			if (handlerStack.Contains(handler))
			{
				handlerStack.Remove(handler);
			}
		}

		internal static void RunCallback(FmNguiEscHandler handler)
		{
			FmDebug.LogMethodStart(debug);
			// Every handler's Update sees the same key release, so this index check lets at most
			// one callback run per press.
			if (handlerStack.IndexOf(handler) == 0 && handler.Callback != null)
			{
				handler.Callback();
			}
		}
	}
}

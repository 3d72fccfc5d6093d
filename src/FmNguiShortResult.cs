/*
 * Pops up a short result box showing the points, optionally counted up from 0, with buttons for a
 * detailed results window and the high score view. Show instantiates the box, stores the item
 * collection and game controller on its script, and keeps the box root in a static field shared
 * with Close and OnDestroy. A press received by the script's own object closes the box.
 */
using LorroMex.GameHelper;
using LorroMex.Helper;
using UnityEngine;
using GameHelperNET = LorroMex.GameHelper;
using HelperNET = LorroMex.Helper;
using LocCommon = LorroMex.LocCommon;
using LocCommonGame = LorroMex.LocCommonGame;
using PlatformHelper = LorroMex.PlatformHelper;

namespace LorroMex.PlatformHelper
{
  public class FmNguiShortResult : MonoBehaviour
  {
    public bool Animate = true;

    public UILabel ResultPointLabel;

    private static GameObject root;
    private HelperNET.FmAutoMaskCollection itemCollection;
    private GameHelperNET.QuavaDorController gameController;

    /// <summary>
    /// gameController is set after the prefab is created but before Start runs, so the high score
    /// button finds it in place.
    /// </summary>
    public static void Show(int points, HelperNET.FmAutoMaskCollection itemCollection,
      GameHelperNET.QuavaDorController gameController)
    {
      FmNguiShortResult script = CreateControl(itemCollection);
      if (script == null)
        return;

      script.gameController = gameController;

      if (script.Animate)
      {
        TweenValueChange.Run(script, 0, points,
          p => script.ShowPoints((int)p));
      }
      else
        script.ShowPoints(points);
    }

    private static FmNguiShortResult CreateControl(HelperNET.FmAutoMaskCollection itemCollection)
    {
      var prefab = Resources.Load("ShortResultBoxComplete");
      var root = prefab == null ? null : (GameObject)Object.Instantiate(
        prefab,
        Vector3.zero,
        Quaternion.identity);

      if (root == null)
      {
        Debug.LogError("In den Resourcen wurde 'ShortResultBox' nicht gefunden!");
        return null;
      }

      // The script may sit on a child of the prefab root, which is why root and script object
      // differ; a root without the script is destroyed at once.
      var script = root.GetComponentInChildren<FmNguiShortResult>();

      if (script == null)
      {
        Debug.LogError("Kann das 'ShortResultBoxScript' nicht laden!");
        Object.DestroyImmediate(root);
        return null;
      }

      FmNguiShortResult.root = root;
      script.itemCollection = itemCollection;
      return script;
    }

    public static void Close()
    {
      if (root != null)
      {
        Destroy(root);
        root = null;
      }
    }

    public void Start()
    {
      FmUIButton.AddOnClickCallback(gameObject, "ButtonRight",
        OnDetailsButtonPressed);

      FmUIButton.AddOnClickCallback(gameObject, "ButtonHighscore",
        OnHighscorePressed);

      PlatformHelper.Tweening.TweenPopupAnimation.AnimateOpening(gameObject);
    }

    public void OnPress(bool isDown)
    {
      if (isDown)
        Close();
    }

    private void OnDestroy()
    {
      root = null;
    }

    /// <summary>
    /// Opens the details as a popup rather than full-screen window with a null callback, so its OK
    /// button only closes it.
    /// </summary>
    private void OnDetailsButtonPressed()
    {
      FmNguiAutoMaskWindow.Create(false, LocCommon.Translated.TitleResults, itemCollection, null);
    }

    private void OnHighscorePressed()
    {
      gameController.RequestHighScoreView();
    }

    private void ShowPoints(int points)
    {
      ResultPointLabel.text = string.Format("{0} {1}", points, LocCommonGame.Translated.Points);
    }
  }
}

/*
 * Lets the player pick a game variation from an NGUI popup list and reports real changes through
 * the VariationChanged delegate. Start builds the variation list from the game definition and
 * selects the variation stored in the current user's game config. Each press refills the popup
 * with the variation names, and a selection updates the description label, which may fade out.
 */
using UnityEngine;
using GameHelperNET = LorroMex.GameHelper;
using HelperNET = LorroMex.Helper;
using LocCommon = LorroMex.LocCommon;
using LocCommonGame = LorroMex.LocCommonGame;

namespace LorroMex.PlatformHelper
{
  public class FmNguiVariationSelection : MonoBehaviour
  {
    public delegate void OnVariationChangedDelegate(GameHelperNET.Config.QuavaDorVariation variation);

    public OnVariationChangedDelegate VariationChanged;

    public UIPopupList PopupList;
    public UILabel variationDescriptionLabel = null;
    public bool FadeOutDescription = false;
    public bool ShowAllVariationsEntryIfPossible = true;

    private GameHelperNET.Config.QuavaDorVariationList variationsList;

    private bool manualVariationSetting = false;
    private GameHelperNET.Config.QuavaDorVariation currentVariation;
    private TweenAlpha tweener;

    /// <summary>
    /// Ignores calls made while SetVariation writes the popup value and names that match no
    /// variation; VariationChanged fires only when the name differs from the current variation, and
    /// before currentVariation is updated.
    /// </summary>
    public void OnVariationChanged()
    {
      if (manualVariationSetting)
        return;

      GameHelperNET.Config.QuavaDorVariation variation =
        variationsList.GetVariationFromName(PopupList.value);

      if (variation == null)
        return;

      bool variationChanged = currentVariation==null || PopupList.value != currentVariation.Name;

      if (variationChanged && VariationChanged != null)
        VariationChanged(variation);

      SetVariation(variation);
      SetVariationDescription(variation, variationChanged);
    }

    public void Start()
    {
      variationsList = new GameHelperNET.Config.QuavaDorVariationList(
        GameHelperNET.FmAppController.Instance.GameDef,
        ShowAllVariationsEntryIfPossible);
      ShowConfiguredVariation();
      UIEventListener.Get(PopupList.gameObject).onPress += OnLabelPressed;
    }

    /// <summary>
    /// The flag is raised around the value write, so any OnVariationChanged triggered by that write
    /// returns at once instead of reporting the program's own change.
    /// </summary>
    private void SetVariation(GameHelperNET.Config.QuavaDorVariation variation)
    {
      if (variation == null)
        return;
      manualVariationSetting = true;
      if (PopupList.value != variation.Name)
        PopupList.value = variation.Name;
      currentVariation = variation;
      manualVariationSetting = false;
    }

    private void SetVariationDescription(GameHelperNET.Config.QuavaDorVariation variation, bool variationChanged)
    {
      if (variationDescriptionLabel != null)
      {
        variationDescriptionLabel.text = variation.Description;
        if (FadeOutDescription)
          FadeOut(variationChanged);
      }
    }

    /// <summary>
    /// On a real change the description starts fully visible and fades to transparent after a 10 s
    /// delay; reselecting the same variation starts it at alpha 0, so it stays hidden.
    /// </summary>
    private void FadeOut(bool startVisible)
    {
      if (tweener == null)
      {
        tweener = variationDescriptionLabel.gameObject.AddComponent<TweenAlpha>();
        tweener.from = 1;
        tweener.to = 0;
        tweener.delay = 10;
      }
      if (startVisible)
        tweener.from = 1;
      else
        tweener.from = 0;
      
      tweener.ResetToBeginning();
      tweener.PlayForward();
    }

    private void ShowConfiguredVariation()
    {
      GameHelperNET.QuavaDorConfig config =
        GameHelperNET.FmAppController.Instance.GetGameConfig(GameHelperNET.Data.FmGlobalUsers.CurrentUserId);

      int variationNumber = config.VariationNumber;

      // With the all-variations entry in use, the stored number is mapped to the game definition's
      // high score id before lookup; an unknown id leaves the popup untouched because SetVariation
      // ignores null.
      if (ShowAllVariationsEntryIfPossible)
        variationNumber = GameHelperNET.FmAppController.Instance.GameDef
          .GetVariationIdForHighscore(variationNumber);

      GameHelperNET.Config.QuavaDorVariation variation =
        variationsList.GetVariationFromId(variationNumber);

      SetVariation(variation);
    }

    private void OnLabelPressed(GameObject go, bool isPressed)
    {
      if (isPressed)
      {
        PopupList.items = variationsList.GetNames();
      }
    }
  }
}

/*
 * Adds one title/value row to an auto-mask container by instantiating the row prefab and filling
 * its two labels; if the prefab cannot be added, nothing is set.
 */
using HelperNET = LorroMex.Helper;

namespace LorroMex.PlatformHelper
{
  class FmNguiAutoMaskTitleValue
  {
    private const string ResourceId = "AutoMaskTitleValue";
    private const string TitleId = "Title";
    private const string ValueId = "Value";

    public static void Add(IFmAutoMaskContainer container, HelperNET.FmAutoMaskTitleValueData data)
    {
      var root = FmNguiAutoMaskPrefab.AddPrefab(container, ResourceId);
      if (root == null)
        return;
      FmUILabel.SetText(root, TitleId, data.Title);
      FmUILabel.SetText(root, ValueId, data.Value);
    }
  }
}

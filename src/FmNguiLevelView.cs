/*
 * Displays a level percentage on the label attached to the same object and, when visualisation is
 * on, animates each change. LevelChanged either sets the text directly or counts from the last
 * shown value to the new one while flashing the label's color and scale. ShowLevel updates
 * lastShownLevel on every step, so a new change starts from whatever is currently on screen.
 */
using UnityEngine;
using GameHelperNET = LorroMex.GameHelper;

namespace LorroMex.PlatformHelper
{
  public class FmNguiLevelView : MonoBehaviour
  {
    private bool visualizeLevelChanges = true;

    /// <summary>
    /// With visualisation on, an unchanged percentage does nothing; because lastShownLevel starts
    /// at 0, a first level of 40 counts up from 0 to 40.
    /// </summary>
    public void LevelChanged(GameHelperNET.FmLevelParameter level)
    {
      if (!visualizeLevelChanges)
        ShowLevel(level.LevelPercent);
      else if (lastShownLevel != level.LevelPercent)
        AnimateLevelChange(level.LevelPercent);
    }

    public void SetLevelChangeVisualisationFlag(bool visualizeLevelChanges)
    {
      this.visualizeLevelChanges = visualizeLevelChanges;
    }

    private TweenColor levelColorTweener;
    private TweenScale levelScaleTweener;

    private float lastShownLevel;
    private UILabel levelLabel;

    private void AnimateLevelChange(float levelPercent)
    {
      AnimateLevelColor(lastShownLevel < levelPercent);

      TweenValueChange.Run(this, lastShownLevel, levelPercent,
        value => ShowLevel(value));
    }

    private void ShowLevel(float levelPercent)
    {
      // {0:f0} rounds only for display, so 41.6 shows as "42%" while lastShownLevel keeps the
      // unrounded value.
      levelLabel.text = string.Format("{0:f0}%", levelPercent);
      lastShownLevel = levelPercent;
    }

    /// <summary>
    /// On first use the color fades from the rise or fall color back to the label's original color,
    /// starting after 3 s and lasting 2 s, while the scale shrinks from 1.3 to 1 over the full 5 s.
    /// </summary>
    private void AnimateLevelColor(bool isGrown)
    {
      if (!visualizeLevelChanges)
        return;

      if (levelColorTweener == null)
      {
        const int delay = 3;
        const int duration = 2;
        const float startScale = 1.3f;

        levelColorTweener = levelLabel.gameObject.AddComponent<TweenColor>();
        levelColorTweener.to = levelLabel.color;
        levelColorTweener.delay = delay;
        levelColorTweener.duration = duration;

        levelScaleTweener = levelLabel.gameObject.AddComponent<TweenScale>();
        levelScaleTweener.from = new Vector3(startScale, startScale, startScale);
        levelScaleTweener.to = new Vector3(1.0f, 1.0f, 1.0f);
        levelScaleTweener.delay = 0;
        levelScaleTweener.duration = delay + duration;
      }

      // One start color marks a rise and the other a fall. The tweeners are created once and
      // restarted for each change.
      if (isGrown)
        levelColorTweener.from = FmUnityColor.Create(109, 167, 72);
      else
        levelColorTweener.from = FmUnityColor.Create(240, 120, 120);

      levelColorTweener.ResetToBeginning();
      levelColorTweener.PlayForward();
      levelScaleTweener.ResetToBeginning();
      levelScaleTweener.PlayForward();
    }

    private void Start()
    {
      levelLabel = gameObject.GetComponent<UILabel>();
    }
  }
}

/*
 * Shows the remaining time of an assigned countdown in a label as whole seconds, and keeps calling
 * the countdown's Check while it runs. Assigning Countdown shows its full duration at once.
 */
using System;
using UnityEngine;
using HelperNet = LorroMex.Helper;

namespace LorroMex.PlatformHelper
{
  public class FmNguiCountdown : MonoBehaviour
  {
    public UILabel labelTime = null;
    private HelperNet.FmCountdown countdown;
    private DateTime lastUpdate = DateTime.MinValue;

    public HelperNet.FmCountdown Countdown
    {
      set
      {
        countdown = value;
        ShowTime(countdown.Duration);
      }

      get { return countdown; }
    }

    public void Start()
    {
    }

    private void FixedUpdate()
    {
      if (countdown != null)
      {
        if (countdown.Running)
        {
          DateTime now = DateTime.Now;
          if ((now - lastUpdate).TotalSeconds > 0.5)
          {
            ShowTime(countdown.RemainingTime);
            countdown.Check();
          }
        }
      }
    }

    /// <summary>
    /// Formats total seconds with no decimals, so 12.6 s shows as "13s"; a missing label is
    /// ignored.
    /// </summary>
    private void ShowTime(TimeSpan time)
    {
      if (labelTime != null)
        labelTime.text = string.Format("{0:f0}s", time.TotalSeconds);
    }
  }
}

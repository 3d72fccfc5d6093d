/*
 * Shows the elapsed time of an assigned stopwatch in a label formatted by the TimeSpan helper,
 * refreshing on fixed updates while it runs. Assigning Stopwatch shows its current elapsed time at
 * once.
 */
using System;
using UnityEngine;

using HelperNet = LorroMex.Helper;

namespace LorroMex.PlatformHelper
{
  public class FmNguiStopwatch : MonoBehaviour
  {
    public UILabel labelTime = null;
    private HelperNet.FmStopwatch stopwatch;
    private DateTime lastUpdate = DateTime.MinValue;

    public HelperNet.FmStopwatch Stopwatch
    {
      set
      {
        stopwatch = value;
        ShowTime(stopwatch.ElapsedTime);
      }

      get { return stopwatch; }
    }

    public void Start()
    {
    }

    private void FixedUpdate()
    {
      if (stopwatch != null)
      {
        if (stopwatch.Running)
        {
          DateTime now = DateTime.Now;
          if ((now - lastUpdate).TotalSeconds > 0.5)
            ShowTime(stopwatch.ElapsedTime);
        }
      }
    }

    /// <summary>
    /// Without a label, the time is simply not shown.
    /// </summary>
    private void ShowTime(TimeSpan time)
    {
      if (labelTime != null)
        labelTime.text = HelperNet.TimeSpanExtensions.ToHourMinuteSecondsString(time);
    }
  }
}

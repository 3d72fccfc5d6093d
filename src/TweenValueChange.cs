using System;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    /// <summary>
    /// Animates a number from one value to another in one second and hands each step to a
    /// callback; the last step is the target value.
    /// </summary>
    public class TweenValueChange : UITweener
    {
        private float from;
        private float to;
        private Action<float> show;

        /// <summary>
        /// Reuses the tween already on the owner's object, so a new run replaces a running one.
        /// </summary>
        public static TweenValueChange Run(MonoBehaviour owner, float from, float to, Action<float> show)
        {
            var tween = owner.gameObject.GetComponent<TweenValueChange>();
            if (tween == null)
                tween = owner.gameObject.AddComponent<TweenValueChange>();

            tween.from = from;
            tween.to = to;
            tween.show = show;
            tween.delay = 0;
            tween.duration = 1;
            tween.ResetToBeginning();
            tween.PlayForward();
            return tween;
        }

        public void Cancel()
        {
            enabled = false;
        }

        protected override void OnUpdate(float factor, bool isFinished)
        {
            show(Mathf.Lerp(from, to, factor));
        }
    }
}

using UnityEngine;

namespace LorroMex.PlatformHelper.Tweening
{
    public static class TweenPopupAnimation
    {
        /// <summary>
        /// Scales the object up from half size to one in 0.2 seconds.
        /// </summary>
        public static void AnimateOpening(GameObject gameObject)
        {
            var tween = gameObject.AddComponent<TweenScale>();
            tween.from = new Vector3(0.5f, 0.5f, 0.5f);
            tween.to = Vector3.one;
            tween.duration = 0.2f;
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}

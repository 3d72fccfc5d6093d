/*
 * Shows a number in a label and can animate its changes. SetValueAnimated flashes the label with a
 * color and scale effect and, unless SetValueImmediate is set, counts the text from the last shown
 * value to the new one. SetValue writes the value at once without any effect. Both stop a running
 * count first and ignore a value equal to the one last shown.
 */
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    public class FmNguiValueAnimator : MonoBehaviour
    {
        private TweenColor colorTweener;
        private TweenScale scaleTweener;
        private TweenValueChange valueTweener;
        
        /// <summary>
        /// Only ShowValue updates this, so during a count it follows the intermediate numbers.
        /// Because it starts at 0, a first SetValue(0) leaves the label's prefab text untouched.
        /// </summary>
        private float lastShownValue = 0;
        public UILabel Label;
        
        /// <summary>
        /// When true, the color and scale effect still plays but the text jumps straight to the new
        /// value.
        /// </summary>
        public bool SetValueImmediate;
        
        public void SetValueAnimated(float value)
        {
            if(lastShownValue == value)
                return;
           
            StopValueAnimation(); 
            
            AnimateChange(value);
        }
        
        public void SetValue(float value)
        {
            if(lastShownValue == value)
                return;
            
            StopValueAnimation();
            
            ShowValue(value);
        }
        
        private void StopValueAnimation()
        {
            if(valueTweener != null)
            {
                valueTweener.Cancel();
                valueTweener = null;
            }
        }

        private void AnimateChange(float value)
        {
            // Equal values never get here, so a rise picks one start color and a fall the other.
            var animateGrow = lastShownValue < value;
            
            AnimateColor(animateGrow);
                        
            if(SetValueImmediate)
                ShowValue(value);
            else
                valueTweener = TweenValueChange.Run(this, lastShownValue, value, ShowValue);
        }
        
        private void ShowValue(float value)
        {
            // The f0 format rounds to a whole number with no decimals, so 12.6 shows as 13.
            Label.text = string.Format("{0:f0}", value);
            lastShownValue = value;
        }
        
        /// <summary>
        /// Creates the TweenColor and TweenScale on the label on the first call only. The color
        /// fades back to the label's color as it was at that moment, starting after 3 seconds and
        /// lasting 2, while the scale shrinks from 1.3 to 1 over the full 5 seconds. Later calls
        /// only swap the start color and restart both tweens from the beginning.
        /// </summary>
        private void AnimateColor(bool isGrown)
        {
            if(colorTweener == null)
            {
                var delayInSeconds = 3;
                var durationInSeconds = 2;
                var peakScale = 1.3f;
                
                colorTweener = Label.gameObject.AddComponent<TweenColor>();
                colorTweener.to = Label.color;
                colorTweener.delay = delayInSeconds;
                colorTweener.duration = durationInSeconds;
                
                scaleTweener = Label.gameObject.AddComponent<TweenScale>();
                scaleTweener.from = new Vector3(peakScale, peakScale, peakScale);
                scaleTweener.to = new Vector3(1, 1, 1);
                scaleTweener.delay = 0;
                scaleTweener.duration = delayInSeconds + durationInSeconds;
            }
            
            if(isGrown)
                colorTweener.from = FmUnityColor.Create(109, 167, 72);
            else
                colorTweener.from = FmUnityColor.Create(240, 120, 120);
            
            colorTweener.ResetToBeginning();
            colorTweener.PlayForward();
            scaleTweener.ResetToBeginning();
            scaleTweener.PlayForward();
        }
        
        private void Start ()
        {
        }
    }
}

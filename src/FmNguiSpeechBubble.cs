/*
 * Shows a speech-bubble popup with a message, optionally pointing an arrow at a target widget.
 * Show clears existing bubbles and picks a parent, using the first active UICamera if none is
 * given. It loads the prefab with this script and stores the root, callback, animation flag and
 * close time before Configure sets the text and positions the bubble and arrow. The bubble closes
 * on press or when its time limit passes; both paths destroy the prefab root, and OnDestroy then
 * runs the destroy callback unless a level is loading.
 */
using System;
using LorroMex.GameHelper;
using LorroMex.Helper;
using LorroMex.PlatformHelper.Tweening;
using LorroMex.Sound;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    public class FmNguiSpeechBubble : MonoBehaviour
    {
        /// <summary>
        /// Used both as the prefab name to load and as the name passed when closing all bubbles.
        /// </summary>
        private const string prefabId = "SpeechBubble";
        
        /// <summary>
        /// The prefab root; Close destroys it and clears the field so a second Close does nothing.
        /// </summary>
        private GameObject root;
        private Callback destroyCallback;
        private bool animate;
        
        /// <summary>
        /// The message-only form shows an animated bubble with no target, callback or time limit;
        /// the other short forms show it without animation.
        /// </summary>
        public static void Show(string msg) 
        {
            Show(null, msg, null, 0, true);
        }
        
        public static void Show(Transform destObject, string msg)
        {            
            Show(destObject, msg, null, 0, false);
        }
        
        public static void Show(Transform destObject, string msg, Callback destroyCallback)
        {            
            Show(destObject, msg, destroyCallback, 0, false);
        }
        
        public static void Show(Transform destObject, string msg, Callback destroyCallback, int timeLimit, bool animate)
        {
            Show(null, destObject, msg, destroyCallback, timeLimit, animate);
        }
        
        public static void Show(GameObject parent, Transform destObject, string msg, Callback destroyCallback, int timeLimit, bool animate)
        {
            // Existing bubbles are cleared before the new one is created.
            CloseAllSpeechBubbles();
            
            if(parent == null)
            {
                // Without a parent, the first UICamera whose object is active in the hierarchy is
                // used; the order returned by FindObjectsOfType decides which one when several are
                // active.
                var cameras = FindObjectsOfType<UICamera>();
                foreach(var camera in cameras)
                {
                    if(camera.gameObject.activeInHierarchy)
                    {
                        parent = camera.gameObject;
                        break;
                    }
                }
            }
            
            if(parent == null)
            {
                FmDebug.LogMethod(true, "Finde keine Kamera als Elternobjekt");
                return;
            }
            
            var prefabScript = FmLoadPrefab.LoadPrefabWithScript<FmNguiSpeechBubble>(parent, prefabId);
            if(prefabScript == null)
            {
                return;
            }
    
            // These fields are set right after loading; Start, which reads animate, runs later, so
            // it sees the value set here.
            prefabScript.Script.root = prefabScript.PrefabRoot;
            prefabScript.Script.destroyCallback = destroyCallback;
            prefabScript.Script.animate = animate;
            // A zero or negative limit leaves closeTime at DateTime.MaxValue, so Update never
            // closes the bubble on its own.
            if(timeLimit > 0)
                prefabScript.Script.closeTime = DateTime.Now.AddSeconds(timeLimit);
            
            prefabScript.Script.Configure(destObject, msg);
        } 
        
        public static void CloseAllSpeechBubbles()
        {
            FmGameObject.DestroyAllObjectsInScene(prefabId);
        }
        
        /// <summary>
        /// Compared against local wall-clock time on each Update.
        /// </summary>
        private DateTime closeTime = DateTime.MaxValue;
        
        private void Start()
        {
            // Plays either the popup animation or the hint sound on the HUD channel, never both.
            if(animate)
                TweenPopupAnimation.AnimateOpening(gameObject);
            else
                FmAudioPlayer.Play(EFmAudioChannel.HUD, "hint");
        }
        
        private void OnApplicationQuit()
        {
            // Clears the callback so objects destroyed while the application quits do not trigger
            // it.
            destroyCallback = null;
        }
    
        private void OnDestroy()
        {
            // While a level is loading, the callback is skipped.
            if(Application.isLoadingLevel)
                return;
            
            root = null;
            if(destroyCallback != null)
                destroyCallback();
        }
        
        private void Update()
        {
            if(DateTime.Now > closeTime)
            {
                // Reset before Close so the timeout fires only once.
                closeTime = DateTime.MaxValue;
                Close();
            }
        }
        
        /// <summary>
        /// NGUI calls OnPress on press and on release; isDown is not checked, so the press-down
        /// already closes the bubble.
        /// </summary>
        public void OnPress(bool isDown)
        {
            Close();
        }
        
        private void Close()
        {
            if(root != null)
            {
                Destroy(root);
                root = null;
            }
        }
        
        /// <summary>
        /// Writes the message into the child named Label, then needs a UIWidget on this object and
        /// a child widget named Arrow. If either is missing, it writes to both logs and stops,
        /// leaving the bubble where the prefab put it. Without a target, the arrow is hidden and
        /// the bubble is not moved.
        /// </summary>
        private void Configure(Transform destObject, string msg)
        {
            FmUILabel.SetText(gameObject, "Label", msg);
            var bubbleWidget = GetComponent<UIWidget>();
            if(bubbleWidget == null)
            {
                var noWidgetErr = "Das Objekt enthält kein UIWidget";
                FmLogging.WriteLine(noWidgetErr);
                FmDebug.LogMethod(true, noWidgetErr);
                return;
            }
            var pointerWidget = FmFindComponent.FindInChildren<UIWidget>(gameObject, "Arrow");
            if(pointerWidget == null)
            {
                var noPointerErr = "Pointer-Widget nicht gefunden";
                FmLogging.WriteLine(noPointerErr);
                FmDebug.LogMethod(true, noPointerErr);
                return;
            }
    
            if(destObject != null)
            {
                AdjustBubbleWidgetPosition(bubbleWidget, destObject);
                AdjustPointer(pointerWidget, destObject);
            }
            else
            {
                pointerWidget.gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// Positions the bubble vertically in world space relative to the target's absolute bounds,
        /// keeping its own x. A target whose center is above y = 0 puts the bubble below it, lifted
        /// to -0.9 plus its height if it would reach too low; otherwise it goes above, capped at
        /// 0.9. Example: target bottom 0.4, center 0.5, bubble height 0.4 (extents 0.2,
        /// halfWidgetHeight 0.1) gives positionY 0.3, so the bubble center lands at 0.3 - 0.2 =
        /// 0.1.
        /// </summary>
        private void AdjustBubbleWidgetPosition(UIWidget bubbleWidget, Transform dest)
        {
            var destAbsoluteBounds = NGUIMath.CalculateAbsoluteWidgetBounds(dest.transform);
            var bubbleBounds = FmNguiTools.GetWidgetBounds(bubbleWidget);
            
            var halfWidgetHeight = bubbleBounds.extents.y / 2.0f;
            var widgetHeight = bubbleBounds.size.y;
            float positionY;
            
            if(destAbsoluteBounds.center.y > 0)
            {
                positionY = destAbsoluteBounds.min.y - halfWidgetHeight;
                if((positionY - widgetHeight) < (-1.0f + halfWidgetHeight))
                {
                    positionY = -0.9f + widgetHeight;
                }
            }
            else
            {
                positionY = destAbsoluteBounds.max.y + halfWidgetHeight + widgetHeight;
                if(positionY > 0.9f)
                {
                    positionY = 0.9f;
                }
            }
            
            var newPosition = new Vector3(bubbleBounds.center.x, positionY - bubbleBounds.extents.y);
            // The world point passes through the current UI camera into screen space and then into
            // pixels relative to the bubble's parent, because localPosition is in parent space.
            newPosition = UICamera.currentCamera.WorldToScreenPoint(newPosition);
            newPosition = NGUIMath.ScreenToParentPixels(newPosition, bubbleWidget.transform);
            bubbleWidget.transform.localPosition = newPosition;
        }
        
        /// <summary>
        /// Converts the target's center into the arrow's parent pixel space, the same way as the
        /// bubble position, before aiming.
        /// </summary>
        private void AdjustPointer(UIWidget pointerWidget, Transform dest)
        {            
            var destAbsoluteBounds = NGUIMath.CalculateAbsoluteWidgetBounds(dest.transform);
            
            var destinationPosition = destAbsoluteBounds.center;
            var destinationInScreen = UICamera.currentCamera.WorldToScreenPoint(destinationPosition);
            var destinationInWidgetPixel = NGUIMath.ScreenToParentPixels(destinationInScreen, pointerWidget.transform);
              
            AdjustPointer(pointerWidget, destinationInWidgetPixel);
        }
    	
        /// <summary>
        /// Sets the arrow's height to the distance from its local position to the destination,
        /// truncated to whole pixels, and turns it about the z axis by the angle from
        /// GetPointerAngle.
        /// </summary>
        private void AdjustPointer(UIWidget pointerWidget, Vector2 destination)
        {
            var distanceToDest = (int)Vector3.Distance(pointerWidget.transform.localPosition, destination);
            pointerWidget.height = distanceToDest;
            
            var angle = GetPointerAngle(pointerWidget.transform.localPosition, destination);
            pointerWidget.transform.rotation = Quaternion.Euler(0, 0, angle);
        }
        
        /// <summary>
        /// Returns, in degrees measured counterclockwise from the +y axis, the direction from
        /// origin to destination. Axis cases are fixed: up is 0, left 90, down 180 and right 270;
        /// an origin equal to the destination gives 90.
        /// </summary>
        private float GetPointerAngle(Vector2 origin, Vector2 destination) 
        {
            // Winkelberechnung von Schulbuch Mathematik für die Mittelstufe 9, Bayern, 2004 S. 228
            // bzw. http://de.wikipedia.org/wiki/Arkustangens
    
            var deltaX = destination.x - origin.x;
            var deltaY = destination.y - origin.y;
            if(deltaY == 0) 
            {
                if(deltaX <= 0) 
                {
                    return 90;
                }
                return 270;
            }
            if(deltaX == 0) 
            {
                if(deltaY <= 0) 
                {
                    return 180;
                }
                return 0;
            }
            
            // Winkel wird gegen den UZS gemessen
            // Die <Mathematics.Atan> - Funktion  liefert das richtige Ergebnis  aber in Rad und Nur im 1 und 4 Quadranten,
            // Wie brechnet man dann die Winkel im 2 und im 3 Quadranten? Wir wollen, dass die Berechnung im vollen Kreis
            // Funktioniert und das der Winkel mit einem Auflagen gegen die y-Achse gemessen wird.
    
            // Winkel Berechnung
            var angle = Mathf.Atan(Mathf.Abs(deltaX) / Mathf.Abs(deltaY));            //Rad
            // Atan of |dx|/|dy| gives the angle between the direction and the y axis, from 0 to 90
            // degrees, which the branches below place in the full circle.
            angle = Mathf.Rad2Deg * angle;    //Umrechnung  Rad -> Grad
            
            float angle360;
            // Worked cases with equal |dx| and |dy| (angle 45): down-left gives 180-45 = 135,
            // down-right 225, up-right 315 and up-left 45.
            if(deltaX < 0 && deltaY < 0)     //3 Quadrant
            // Winkelverschiebung  bei der 2 Achse (alle 3 Berechnungen)
            {
                angle360 = 180 - angle;
            }
            else if(deltaX > 0 && deltaY < 0)     //2 Quadrant
            {
                angle360 = 180 + angle;
            }
            else if(deltaX > 0 && deltaY > 0)     //1 ,4 Quadrant
            {
                angle360 = 360 - angle;
            }
            else        //4 Quadrant
            {
                angle360 = angle;
            }
            return angle360;
        }
    }
}

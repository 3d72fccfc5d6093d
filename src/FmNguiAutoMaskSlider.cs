/*
 * Builds a labelled slider for an auto-mask container and maps between the slider's 0..1 position
 * and a logic value in the data's Min..Max range. The static Add appends, in this order, an
 * optional title, an optional subtitle, the slider prefab and an optional info label. It then
 * calls Initialize, which hooks the change event, sets the step count and reads the starting
 * value. Each user change is converted to a logic value, passed to ValueChanged and, if a
 * description delegate exists, shown in the info label.
 */
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskSlider : MonoBehaviour
    {
        /// <summary>
        /// Passed to every FmDebug.Log call here, so the trace output stays off unless this is set
        /// to true.
        /// </summary>
        const bool debug = false;
        const string ResourceIdSlider = "AutoMaskSlider";
        const string ResourceIdTitle = "AutoMaskTitle";
        const string ResourceIdSubtitle = "AutoMaskSubtitle";
        const string ResourceIdSmallInfoText = "AutoMaskSmallInfoText";
    
        private UISlider slider;
        private FmAutoMaskSliderData sliderData;
        private UILabel infoText;
        
        public static void Add(IFmAutoMaskContainer container, FmAutoMaskSliderData sliderData)
        {
            // Title and subtitle prefabs are added only for non-empty text.
            if(!string.IsNullOrEmpty(sliderData.Title))
            {
                var titleObject = FmNguiAutoMaskPrefab.AddPrefab(container, ResourceIdTitle);
                if(titleObject == null)
                    return;
                FmUILabel.SetTextInFirstLabel(titleObject, sliderData.Title);
            }
            
            if(!string.IsNullOrEmpty(sliderData.Subtitle))
            {
                var subtitleObject = FmNguiAutoMaskPrefab.AddPrefab(container, ResourceIdSubtitle);
                if(subtitleObject == null)
                    return;
                FmUILabel.SetTextInFirstLabel(subtitleObject, sliderData.Subtitle);
            }
            
            // An early return at any later step leaves the prefabs already added in the container
            // but skips Initialize.
            var prefabScript = FmNguiAutoMaskPrefab.AddPrefabWithScript<FmNguiAutoMaskSlider>(container, ResourceIdSlider);
            if(prefabScript == null)
                return;
            
            if(sliderData.ProvideValueDescription != null)
            {
                var infoObject = FmNguiAutoMaskPrefab.AddPrefab(container, ResourceIdSmallInfoText);
                if(!infoObject)
                    return;
                
                // The info label must sit on the root of the small info text prefab, since only
                // GetComponent is used here.
                prefabScript.Script.infoText = infoObject.GetComponent<UILabel>();
                if(!prefabScript.Script.infoText)
                {
                    FmDebug.LogMethod(true, "'{0}' enthält kein UILabel", FmNguiAutoMaskSlider.ResourceIdSmallInfoText);
                    return;
                }
            }
            
            prefabScript.Script.sliderData = sliderData;
            prefabScript.Script.Initialize(sliderData);
        }
        
        /// <summary>
        /// Counts down the Update calls that still fix the layout, so the collider and foreground
        /// fixes run for the first 20 Update calls only.
        /// </summary>
        private int numUpdateCalls = 20;
        
        private void Update()
        {
            // Die Anzeige sollte einige Updates bearbeiten, damit alle Widgets korrekt gesetzt würden.
            // Es kommt vor, dass die Sliderwidgets noch nicht fertig initialisiert werden, wenn die Update-Funktion aufgerufen wird.
            
            if(numUpdateCalls <= 0)
                return;
            
            numUpdateCalls --;
            AdjustCollider();
            slider.foregroundWidget.enabled = true;
        }
    
        public void Initialize(FmAutoMaskSliderData sliderData)
        {
            this.sliderData = sliderData;
            slider = gameObject.GetComponentInChildren<UISlider>();
            if(slider == null)
            {
                Debug.LogError("Kann die AutoMaskSlider-Komponente im GameObject nicht laden");
                return;
            }
            
            slider.onChange.Add(new EventDelegate(
                delegate() { ValueChanged(); }));
            // NumSteps goes straight to UISlider.numberOfSteps.
            slider.numberOfSteps = sliderData.NumSteps;
            
            GetValueFromLogic();
            SetPercentViewVisibillity();
        }
        
        /// <summary>
        /// Public so the slider can be resynced with the logic later; without ProvideValue the
        /// slider keeps its prefab value.
        /// </summary>
        public void GetValueFromLogic()
        {
            if(sliderData.ProvideValue != null)
            {
                var newSliderValue = GetSliderValueFromLogicValue(sliderData.ProvideValue());
                FmDebug.Log(debug, "{0}: Setze Slider auf {1}", sliderData.Title, newSliderValue);
                slider.value = newSliderValue;
            }
        }
        
        /// <summary>
        /// Called through the onChange delegate. Add sets infoText only when
        /// ProvideValueDescription exists, which matches the guard below.
        /// </summary>
        public void ValueChanged()
        {
            var logicValue = GetLogicValueFromSlider(slider.value);
            
            if(sliderData.ValueChanged != null)
            {
                sliderData.ValueChanged(logicValue);
            }
            
            if(sliderData.ProvideValueDescription != null)
            {
                infoText.text = sliderData.ProvideValueDescription(logicValue);
            }
        }
        
        /// <summary>
        /// Normalizes a logic value into the slider range and clamps it to 0..1. With Min 10 and
        /// Max 30, a value of 25 gives (25-10)/20 = 0.75, while 35 gives 1.25 and is clamped to 1.
        /// </summary>
        private float GetSliderValueFromLogicValue(float logicValue)
        {
            var logicIntervall = sliderData.Max - sliderData.Min;
            var logicOffset = logicValue - sliderData.Min;
            var newPlace = logicOffset / logicIntervall;
            
            FmDebug.Log(debug, "Logik->Slider: {0}: Logik={1}, LogicIntervall={2}, LogicOffset={3}, NewSlider={4}", sliderData.Title, logicValue, logicIntervall, logicOffset, newPlace);
            
            if(newPlace < 0)
              newPlace = 0;
            
            if(newPlace > 1)
              newPlace = 1;
            
            return newPlace;
        }
        
        /// <summary>
        /// Inverse of GetSliderValueFromLogicValue. Mathf.Lerp clamps its factor to 0..1, so with
        /// Min 10 and Max 30 a slider value of 0.75 yields 25.
        /// </summary>
        private float GetLogicValueFromSlider(float sliderValue)
        {
            var logicValue = Mathf.Lerp(sliderData.Min, sliderData.Max, sliderValue);
            
            FmDebug.Log(debug, "SliderValue->Logik():{0}: Slider={1}, MinLogik={2}, MaxLogik={3}, Logik={4}", sliderData.Title, slider.value, sliderData.Min, sliderData.Max, logicValue);
            return logicValue;
        }
        
        /// <summary>
        /// Sizes the slider's BoxCollider from the first UISprite under it. The width equals the
        /// sprite width and the height is twice the sprite height, so a 300 by 20 sprite gives a
        /// 300 by 40 hit area. A missing sprite or collider only logs.
        /// </summary>
        private void AdjustCollider()
        {
            if(slider == null)
                return;
            
            var widget = slider.gameObject.GetComponentInChildren<UISprite>();
            if(!widget)
            {
                FmDebug.LogMethod(true, "Die Komponente '{0}' enthält kein UISprite", slider.gameObject.name);
                return;
            }
             
            var boxCollider = slider.gameObject.GetComponent<BoxCollider>();
            if(!boxCollider)
            {
                FmDebug.LogMethod(true,  "Die Komponente '{0}' enthält kein BoxCollider", slider.gameObject.name);
                return;
            }
            
            Vector2 size = boxCollider.size;
            size.y = widget.height * 2;
            size.x = widget.width;
            boxCollider.size = size;
        }
        
        /// <summary>
        /// Acts only when ShowPercentValue is false. It hides the first UILabel found under this
        /// object and anchors the sprite's right edge to this transform at relative 1 with offset
        /// 0, so the bar stretches to that edge. It returns false if a needed component is missing.
        /// </summary>
        private bool SetPercentViewVisibillity()
        {
            if(!sliderData.ShowPercentValue)
            {
                var labelWidget = GetComponentInChildren<UILabel>();
                if(!labelWidget)
                {
                    FmDebug.LogMethod(true, "Die Komponente '{0}' enthält kein UILabel", gameObject.name);
                    return false;
                }
                
                labelWidget.gameObject.SetActive(false);
                
                var widget = slider.gameObject.GetComponentInChildren<UISprite>();
                if(!widget)
                {
                    FmDebug.LogMethod(true, "Die Komponente '{0}' enthält kein UISprite", slider.gameObject.name);
                    return false;
                }
                
                widget.rightAnchor.target = transform;
                widget.rightAnchor.Set(1, 0);
            }
            return true;
        }
    }
}

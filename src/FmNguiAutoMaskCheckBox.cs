/*
 * Adds a checkbox row to an auto-mask container and keeps it in step with the logic behind it. The
 * static Add loads the prefab with this script and stores the prefab root. Initialize then writes
 * the title and subtitle, hooks the toggle's change event and pulls the starting value. After
 * that, each toggle change goes to the data's ValueChanged delegate, and GetValueFromLogic can be
 * called again to reread ProvideValue.
 */
using LorroMex.Helper;
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskCheckBox : MonoBehaviour
    {
        const string ResourceId = "AutoMaskCheckbox";
        const string TitleId = "LabelTitle";
        const string SubtitleId = "LabelDescription";
    
        private UIToggle toggle;
        private FmAutoMaskCheckboxData checkBoxData;
        private GameObject root;
        
        public static void Add(IFmAutoMaskContainer container, FmAutoMaskCheckboxData checkBoxData)
        {
            var prefabScript = FmNguiAutoMaskPrefab.AddPrefabWithScript<FmNguiAutoMaskCheckBox>
                                                        (container, FmNguiAutoMaskCheckBox.ResourceId);
            if(prefabScript == null)
                return;
            
            // root must be set before Initialize, because the title and subtitle labels are looked
            // up beneath it.
            prefabScript.Script.root = prefabScript.PrefabRoot;
            prefabScript.Script.Initialize(checkBoxData);
        }
        
        public void Initialize(FmAutoMaskCheckboxData checkBoxData)
        {
            this.checkBoxData = checkBoxData;
            
            FmUILabel.SetText(root, TitleId, checkBoxData.Title);
            FmUILabel.SetText(root, SubtitleId, checkBoxData.Subtitle);
        
            // The UIToggle is expected on the same object as this script.
            toggle = gameObject.GetComponent<UIToggle>();
            toggle.onChange.Add(new EventDelegate(
                delegate() { ValueChanged();}));
                
            GetValueFromLogic();
        }
        
        public void GetValueFromLogic()
        {
            // Without a ProvideValue delegate the toggle keeps the state it has in the prefab.
            if(checkBoxData.ProvideValue != null)
                toggle.value = checkBoxData.ProvideValue();
        }
        
        public void ValueChanged()
        {
            if(checkBoxData.ValueChanged != null)
            {
                checkBoxData.ValueChanged(toggle.value);
            }
        }
    }
}

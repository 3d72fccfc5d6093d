/*
 * Container that stacks auto-mask widgets in an NGUI UITable. Each AddGameObject sizes the child
 * to the Container width minus padding on both sides, parents it under this object and arms a
 * countdown. For the next NumUpdates frames, Update widens every direct child again, repositions
 * the table and shifts this object to the Container's position plus XPadding. A later addition
 * restarts the countdown rather than adding to it.
 */
using UnityEngine;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskTable : MonoBehaviour, IFmAutoMaskContainer
    {
        /// <summary>
        /// Number of Update calls that redo the layout after each addition.
        /// </summary>
        const int NumUpdates = 20;
        
        /// <summary>
        /// Applied on both sides: with a Container width of 400 and padding 20, each child becomes
        /// 360 wide, and the table is moved 20 to the right of the Container.
        /// </summary>
        public int XPadding = 20;
        public UIWidget Container;
        
        private UITable table;
        
        /// <summary>
        /// Finds the first UITable on this object or its children and caches it; if none exists it
        /// stays null and is looked up again on the next access.
        /// </summary>
        public UITable Table
        {
            get
            {
                if(table == null)
                {
                    table = gameObject.GetComponentInChildren<UITable>();
                }
                return table;
            }
        }
        
        private void Start()
        {
        }
        
        /// <summary>
        /// Starts at zero, so Update does nothing until the first child is added.
        /// </summary>
        private int numUpdateCalls = 0;
        
        private void Update()
        {
            // Die Anzeige sollte einige Updates bearbeiten, damit alle Widgets korrekt gesetzt würden.
            // Es kommt vor, dass die Sliderwidgets noch nicht fertig initialisiert werden, wenn die Update-Funktion aufgerufen wird.
            // Vor allem der Pointer passt sich nicht and neue Sliderwidgetposition an.
            if(numUpdateCalls <= 0)
                return;
    
            UpdateLayout();
            numUpdateCalls--;
        }
        
        public void AddGameObject(GameObject child)
        {
            CorrectWidgetWidth(child);
            
            FmGameObject.ConnectToParent(gameObject, child, true);
            ActivateAutoLayoutUpdate();
        }
        
        private void UpdateLayout()
        {
            // Without a UITable nothing is laid out again, including the position correction.
            if(Table != null)
            {  
                CorrectAllChildWidgetsWidth();
                
                // Widths are corrected first so Reposition places the children with their final
                // sizes.
                Table.Reposition();
                
                CorrectTheTablePosition(); 
            }
        }
    
        private void CorrectAllChildWidgetsWidth()
        {
            for(int i = 0; i < gameObject.transform.childCount; i++)
            {
                var child = gameObject.transform.GetChild(i).gameObject;
                CorrectWidgetWidth(child);
            }
        }
        
        private void CorrectWidgetWidth(GameObject gameObject)
        {
            var widget = gameObject.GetComponent<UIWidget>();
            if(widget != null && Container != null)
            {
                var widgetWidth = Container.width - (2 * XPadding);
                if(widgetWidth != widget.width) // only if needed
                    widget.width = widgetWidth;
                
                var slider = widget.gameObject.GetComponentInChildren<UISlider>();
                // A slider inside the child is refreshed with ForceUpdate after the width change.
                if(slider != null)
                    slider.ForceUpdate();
            }
        }
        
        private void ActivateAutoLayoutUpdate()
        {
            numUpdateCalls = NumUpdates;
        }
        
        private void CorrectTheTablePosition()
        {
            if(Container != null)
            {
                var newPosition = Container.transform.localPosition;
                newPosition.x += XPadding;
                transform.localPosition = newPosition;
            }
        }
    }
}

/*
 * Turns a description of controls into NGUI widgets: AddItems walks the collection in order and
 * AddItem picks the builder by ElementType, so widgets reach the container in the same order as
 * the items.
 */
using LorroMex.Helper;

namespace LorroMex.PlatformHelper
{
    class FmNguiAutoMaskControlFactory
    {
        public static void AddItems(IFmAutoMaskContainer container, FmAutoMaskCollection itemCollection)
        {
            foreach(var item in itemCollection.Items)
                AddItem(container, item);
        }
    
        public static void AddItem(IFmAutoMaskContainer container, FmAutoMaskData item)
        {
            // Each case casts the item with as, so an item whose class does not match its
            // ElementType reaches the builder as null; a type without a case adds nothing.
            switch(item.ElementType)
            {
                case EFmAutoMaskType.Separator:
                    FmNguiAutoMaskSeparator.Add(container);
                    break;
                case EFmAutoMaskType.EmptySeparator:
                    FmNguiAutoMaskEmptySeparator.Add(container, item as FmAutoMaskEmptySeparator);
                    break;
                   
                case EFmAutoMaskType.TitleValue:
                    FmNguiAutoMaskTitleValue.Add(container, item as FmAutoMaskTitleValueData);
                    break;
                    
                case EFmAutoMaskType.Checkbox:
                    FmNguiAutoMaskCheckBox.Add(container, item as FmAutoMaskCheckboxData);
                    break;
                    
                case EFmAutoMaskType.Slider:
                    FmNguiAutoMaskSlider.Add(container, item as FmAutoMaskSliderData);
                    break;
            }
        }
    }
}

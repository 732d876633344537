/*
 * Picks each menu item's data template by checking its flags in a fixed priority: separator first,
 * then badge, then image, and otherwise the regular template.
 */
using Xamarin.Forms;

namespace lanvaNix.Helpers
{
    public class MenuItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RegularTemplate { get; set; }
        public DataTemplate ImageTemplate { get; set; }
        public DataTemplate SeparatorTemplate { get; set; }
        public DataTemplate BadgedTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Every bound item must be an AppMenuItem, since the cast is unchecked; an item with
            // both HasBadge and UseImage set gets BadgedTemplate.
            return ((AppMenuItem)item).IsSeparator ? SeparatorTemplate : ((AppMenuItem)item).HasBadge ? BadgedTemplate :
                ((AppMenuItem)item).UseImage ? ImageTemplate : RegularTemplate;
        }
    }
}

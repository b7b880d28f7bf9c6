/*
 * Picks the ticket history item template from the industry version alone and ignores the item. The
 * Leisure version gets its own template and every other version gets the standard one. Both
 * templates are looked up by key from the container's resource scope.
 */
using PeltaLin.Domain.Objects;
using System.Windows.Controls;


namespace PeltaLin.CustomerHistoryModule.Views
{
    public class CustomerTicketHistoryTemplateSelector : DataTemplateSelector
    {
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            // The container must be a FrameworkElement, otherwise element is null and FindResource
            // cannot be called.
            var element = container as System.Windows.FrameworkElement;
            if (PosClientContext.IndustryVersion == IndustryVersion.Leisure)
            {
                return element.FindResource("HistoryTicketsForLeisureTemplate") as System.Windows.DataTemplate;
            }
            else
            {
                return element.FindResource("HistoryTicketsTemplate") as System.Windows.DataTemplate;
            }
        }
    }
}

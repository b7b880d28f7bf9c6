/*
 * Event handlers for templates defined in a resource dictionary: picking a date, loading more
 * history rows when a grid is scrolled to its end, and opening a product image preview. The scroll
 * handler reaches the lists through the shared CustomerHistoryViewModel.Current instance, while
 * the image handler uses the data context of the clicked image.
 */
using PeltaLin.CustomerHistoryModule.ViewModels;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.UIKit.Controls;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace PeltaLin.CustomerHistoryModule.Views
{
    public partial class DicEvent : ResourceDictionary
    {

        // 日期选择器
        private void SelectDate1Click(object sender, MouseButtonEventArgs e)
        {
            DateTimePickerTextBox tb = sender as DateTimePickerTextBox;

            // The year range runs from the year before the current one to the current year; for
            // example, if the current year is Y, the picker offers Y-1 and Y, with every month
            // allowed.
            DateTime? tempResult = SelectDateTimeService.SelectDay(tb.DateTime, DateTimeRange.Year.Create(DateTime.Now.Year - 1, DateTime.Now.Year, 2), DateTimeRange.Month.All, null, null, "Theme.DateTimePickerWindow.SelectDayStyle1", null);

            // A null result leaves the text box value as it was.
            if (tempResult != null)
            {
                tb.DateTime = tempResult;
            }
        }

        private void DataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollViewer = e.OriginalSource as ScrollViewer;
            // More rows load only at the bottom of the scroll range. The nonzero offset check
            // skips the case where all rows fit, because then offset and ScrollableHeight are both
            // 0.
            if (e.VerticalOffset != 0 && e.VerticalOffset == scrollViewer.ScrollableHeight)
            {
                // The recharge list and the ticket list are checked separately, and a null view
                // model counts as inactive, so only the lists whose flag is set load their next
                // page.
                if ((CustomerHistoryViewModel.Current.CustomerRechargeHistoryViewModel?.IsRecharge ?? false))
                {
                    CustomerHistoryViewModel.Current.CustomerRechargeHistoryViewModel?.SearchNext();
                }

                if ((CustomerHistoryViewModel.Current.HistoryTicketsViewModel?.IsTicket ?? false))
                {
                    CustomerHistoryViewModel.Current.HistoryTicketsViewModel?.queryNextTicketDataHistory();
                }
            }
        }

        private void ImageProduct_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Image img = sender as Image;
            if (img != null)
            {
                // A null data context gives a null vm and nothing happens, but a data context of
                // another type makes this cast throw.
                CustomerTicketItemViewModel vm = (CustomerTicketItemViewModel)img.DataContext;
                if (vm != null && vm != null && !string.IsNullOrEmpty(vm.ProductImagePath))
                {
                    // The window that hosts the image is passed as the owner of the preview.
                    new ProductThumbnailEvent().RaiseEvent(new ProductThumbnailEventArgs { ProductimagePath = vm.ProductImagePath, OwnerWindow = Window.GetWindow(img) });
                }
            }
        }
    }
}

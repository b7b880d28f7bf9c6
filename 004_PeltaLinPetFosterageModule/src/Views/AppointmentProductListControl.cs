/*
 * Shows a list of appointment products as a virtualized canvas. Only a small pool of fixed-height
 * rows is created, and on each scroll, resize or collection change those rows are reassigned to
 * the items in view and placed by item index. Items are copied from ItemsSource into currentItems,
 * and the canvas height is set to item count times row height so the scroll range matches the full
 * list. Each row edits its product's IsSelect and Quantity, and PropertyChanged from visible
 * products refreshes their rows. Per-row IsUpdating flags stop the control's own writes from
 * feeding back into the product.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using PeltaLin.PetFosterageModule.ViewModels;

namespace PeltaLin.PetFosterageModule.Views
{
    /// <summary>
    /// Derives from Border so the scroll viewer can be its single Child.
    /// </summary>
    public class AppointmentProductListControl : Border
    {
        /// <summary>
        /// Every row is exactly this tall; row tops (index × 54), the canvas height and the first
        /// visible index all derive from it, so rows cannot vary in height.
        /// </summary>
        private const double RowHeight = 54;
        /// <summary>
        /// Extra rows beyond those that fit the viewport, covering partly scrolled rows; e.g. a 530
        /// viewport needs ceil(530/54) = 10 rows plus 2, so 12.
        /// </summary>
        private const int RowBufferCount = 2;

        /// <summary>
        /// Accepts any IEnumerable; only AppointmentProductViewModel items are shown, and
        /// INotifyCollectionChanged sources are watched for changes.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(IEnumerable),
            typeof(AppointmentProductListControl),
            new PropertyMetadata(null, ItemsSourceChanged));

        private readonly ScrollViewer scrollViewer;
        private readonly Canvas canvas;
        /// <summary>
        /// Ordered copy of the source's product items, rebuilt in full on every source or
        /// collection change and indexed by row position.
        /// </summary>
        private readonly List<AppointmentProductViewModel> currentItems = new List<AppointmentProductViewModel>();
        /// <summary>
        /// Reusable row visuals; the pool only grows, and rows beyond the current need are
        /// collapsed rather than removed.
        /// </summary>
        private readonly List<RowElements> rowPool = new List<RowElements>();
        /// <summary>
        /// Maps each product now on screen to its row, so RefreshRow can find the row from a
        /// PropertyChanged sender; rebuilt on every UpdateVisibleRows.
        /// </summary>
        private readonly Dictionary<AppointmentProductViewModel, RowElements> visibleRows = new Dictionary<AppointmentProductViewModel, RowElements>();
        /// <summary>
        /// Products whose PropertyChanged this control has subscribed to, so each is subscribed at
        /// most once and all can be unsubscribed together.
        /// </summary>
        private readonly HashSet<AppointmentProductViewModel> observedItems = new HashSet<AppointmentProductViewModel>();
        /// <summary>
        /// Collection currently subscribed; null also tells the Loaded handler that handlers need
        /// attaching again.
        /// </summary>
        private INotifyCollectionChanged observedCollection;
        /// <summary>
        /// Set while UpdateVisibleRows runs, so a nested call raised by events during the update
        /// returns at once instead of reassigning rows mid-loop.
        /// </summary>
        private bool isUpdatingRows;

        public AppointmentProductListControl()
        {
            scrollViewer = new ScrollViewer();
            // A resource reference, so the style follows theme resource changes at runtime.
            scrollViewer.SetResourceReference(StyleProperty, "Theme.ScrollViewer.FloatStyle1");
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            scrollViewer.ScrollChanged += ScrollViewerScrollChanged;

            canvas = new Canvas();
            // Canvas reports no size from its children, so its explicit Height, not its content,
            // sets the scroll extent.
            canvas.VerticalAlignment = VerticalAlignment.Top;
            canvas.HorizontalAlignment = HorizontalAlignment.Stretch;

            scrollViewer.Content = canvas;
            Child = scrollViewer;
            SizeChanged += AppointmentProductListControlSizeChanged;
            Unloaded += AppointmentProductListControlUnloaded;
            Loaded += AppointmentProductListControlLoaded;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private static void ItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as AppointmentProductListControl;
            if (control != null)
                control.OnItemsSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
        }

        /// <summary>
        /// Old handlers are dropped first so the previous collection stops triggering rebuilds,
        /// then the new list is copied before rows are assigned from it.
        /// </summary>
        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            DetachCollection(oldValue);
            AttachCollection(newValue);
            RebuildItems();
            ResetScrollToTop();
            UpdateVisibleRows();
        }

        private void AttachCollection(IEnumerable source)
        {
            // A plain IEnumerable such as an array is shown as it stands and not watched;
            // observedCollection then stays null.
            observedCollection = source as INotifyCollectionChanged;
            if (observedCollection != null)
                observedCollection.CollectionChanged += ItemsSourceCollectionChanged;
        }

        private void DetachCollection(IEnumerable source)
        {
            var oldCollection = source as INotifyCollectionChanged;
            if (oldCollection != null)
                oldCollection.CollectionChanged -= ItemsSourceCollectionChanged;

            observedCollection = null;
            // Per-item subscriptions are dropped as well, since the visible products belonged to
            // the source being detached.
            DetachVisibleItems();
        }

        /// <summary>
        /// Any change, including an append from loading more products, rebuilds the whole list;
        /// only a reset jumps back to the top.
        /// </summary>
        private void ItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RebuildItems();
            if (e.Action == NotifyCollectionChangedAction.Reset)
                ResetScrollToTop();
            UpdateVisibleRows();
        }

        private void ResetScrollToTop()
        {
            // ScrollToTop takes effect after layout, so the immediate row update may still see the
            // old offset.
            scrollViewer.ScrollToTop();
            // Queued at Loaded priority so the rows are reassigned again once the new offset and
            // viewport are known.
            Dispatcher.BeginInvoke((Action)(() => UpdateVisibleRows()), DispatcherPriority.Loaded);
        }

        private void AppointmentProductListControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateVisibleRows();
        }

        private void AppointmentProductListControlUnloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing here stops the source collection and its products from keeping
            // handlers on a control that has left the tree.
            DetachCollection(ItemsSource);
        }

        private void AppointmentProductListControlLoaded(object sender, RoutedEventArgs e)
        {
            // Handlers dropped at Unloaded are attached again; the source may have changed meanwhile.
            if (observedCollection != null)
                return;

            AttachCollection(ItemsSource);
            RebuildItems();
            UpdateVisibleRows();
        }

        private void RebuildItems()
        {
            currentItems.Clear();
            if (ItemsSource == null)
            {
                // With no source the canvas still fills the viewport, leaving no scroll range.
                canvas.Height = Math.Max(0, scrollViewer.ViewportHeight);
                return;
            }

            foreach (var item in ItemsSource)
            {
                // Items of other types are skipped, so currentItems indexes can differ from source
                // indexes.
                var product = item as AppointmentProductViewModel;
                if (product != null)
                    currentItems.Add(product);
            }

            // Height is at least the viewport; e.g. 3 items give 162, but a 530 viewport keeps it
            // at 530, so ScrollableHeight is 0 and nothing scrolls.
            canvas.Height = Math.Max(currentItems.Count * RowHeight, scrollViewer.ViewportHeight);
        }

        /// <summary>
        /// Pool row k shows item first+k at top (first+k) × 54; rows past the end of the list are
        /// cleared and collapsed.
        /// </summary>
        private void UpdateVisibleRows()
        {
            if (isUpdatingRows)
                return;

            isUpdatingRows = true;
            try
            {
                EnsureRowPool();
                // Subscriptions are dropped and re-added only for the products assigned below, so
                // off-screen products stop refreshing rows.
                DetachVisibleItems();
                visibleRows.Clear();

                int firstVisibleIndex = GetFirstVisibleIndex();
                for (int poolIndex = 0; poolIndex < rowPool.Count; poolIndex++)
                {
                    int itemIndex = firstVisibleIndex + poolIndex;
                    var row = rowPool[poolIndex];
                    // E.g. 20 items at offset 300 give first index 5, so 12 pool rows show items 5
                    // to 16; near the end, indexes past 19 are cleared.
                    if (itemIndex >= 0 && itemIndex < currentItems.Count)
                    {
                        var product = currentItems[itemIndex];
                        AssignRow(row, product, itemIndex);
                    }
                    else
                    {
                        ClearRow(row);
                    }
                }
            }
            finally
            {
                isUpdatingRows = false;
            }
        }

        /// <summary>
        /// Grows the pool to the required count, adding each new row's border to the canvas once,
        /// then resizes all rows and collapses those beyond the need when items or the viewport
        /// shrink.
        /// </summary>
        private void EnsureRowPool()
        {
            int requiredRows = GetRequiredRowCount();
            while (rowPool.Count < requiredRows)
            {
                var row = CreateRow();
                rowPool.Add(row);
                canvas.Children.Add(row.RowBorder);
            }

            for (int i = 0; i < rowPool.Count; i++)
            {
                var row = rowPool[i];
                // Subtracts the system scrollbar width so rows stay clear of the vertical
                // scrollbar.
                row.RowBorder.Width = Math.Max(0, ActualWidth - SystemParameters.VerticalScrollBarWidth);
                row.RowBorder.Visibility = i < requiredRows ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Viewport height falls back to the control's own height, then to 530 before layout has
        /// run; the count is viewport rows plus the buffer, capped at the item count.
        /// </summary>
        private int GetRequiredRowCount()
        {
            double viewportHeight = scrollViewer.ViewportHeight;
            if (double.IsNaN(viewportHeight) || viewportHeight <= 0)
                viewportHeight = ActualHeight;
            if (double.IsNaN(viewportHeight) || viewportHeight <= 0)
                viewportHeight = 530;

            int visibleRows = (int)Math.Ceiling(viewportHeight / RowHeight) + RowBufferCount;
            if (visibleRows < 1)
                visibleRows = 1;
            // With zero items the uncapped count is kept, so the pool still has rows, all of which
            // UpdateVisibleRows clears; e.g. 10 items with 12 needed gives 10.
            if (visibleRows > currentItems.Count && currentItems.Count > 0)
                visibleRows = currentItems.Count;

            return visibleRows;
        }

		/// <summary>
		/// Converts the scroll offset to the index of the row at the top edge; e.g. offset 120
		/// gives floor(120/54) = 2. With nothing to scroll it is 0, and it is clamped to the last
		/// item.
		/// </summary>
		private int GetFirstVisibleIndex()
		{
			if (scrollViewer.ScrollableHeight <= 0)
				return 0;
			int index = (int)Math.Floor(scrollViewer.VerticalOffset / RowHeight);
			if (index < 0)
				index = 0;
			if (index >= currentItems.Count)
				index = Math.Max(0, currentItems.Count - 1);
			return index;
		}

        /// <summary>
        /// Builds one row: a bottom-bordered Border holding a Grid with the checkbox at left, the
        /// caption in the middle and the quantity box at right. Handlers are wired once here and
        /// reach the product through the row when they fire.
        /// </summary>
        private RowElements CreateRow()
        {
            var row = new RowElements();

            var rowBorder = new Border();
            rowBorder.Height = RowHeight;
            rowBorder.BorderThickness = new Thickness(0, 0, 0, 1);
            rowBorder.SetResourceReference(Border.BorderBrushProperty, "Brush.Gray6");
            row.RowBorder = rowBorder;

            var grid = new Grid();
            rowBorder.Child = grid;

            var checkBox = new CheckBox();
            checkBox.Margin = new Thickness(16, 0, 0, 0);
            checkBox.HorizontalAlignment = HorizontalAlignment.Left;
            checkBox.VerticalAlignment = VerticalAlignment.Center;
            checkBox.IsThreeState = false;
            // Both events share one handler, which ignores changes made in code through
            // IsUpdatingCheck.
            checkBox.Checked += CheckBoxChanged;
            checkBox.Unchecked += CheckBoxChanged;
            checkBox.SetResourceReference(StyleProperty, "Theme.ToggleButton.TickStyle1");
            grid.Children.Add(checkBox);
            row.CheckBox = checkBox;

            var captionText = new TextBlock();
            // The left margin clears the checkbox, and the right margin of 142 clears the 120-wide
            // quantity box plus its 12 margin.
            captionText.Margin = new Thickness(46, 0, 142, 0);
            captionText.VerticalAlignment = VerticalAlignment.Center;
            captionText.FontSize = 16;
            captionText.TextTrimming = TextTrimming.CharacterEllipsis;
            captionText.SetResourceReference(TextBlock.ForegroundProperty, "Brush.Gray2");
            grid.Children.Add(captionText);
            row.CaptionText = captionText;

            var quantityBorder = CreateQuantityBorder();
            var quantityGrid = CreateQuantityGrid(row);
            quantityBorder.Child = quantityGrid;
            grid.Children.Add(quantityBorder);
            row.QuantityBorder = quantityBorder;

            return row;
        }

        /// <summary>
        /// Binds a pooled row to a product and places it at its item position. The quantity text is
        /// rewritten here only when the row moves to a different product, so a row kept on the same
        /// product does not get its text reset even while focused.
        /// </summary>
        private void AssignRow(RowElements row, AppointmentProductViewModel product, int itemIndex)
        {
            bool isNewProduct = !ReferenceEquals(row.Product, product);
            row.Product = product;
            if (isNewProduct)
                SetRowQuantityText(row);
            row.CaptionText.Text = product.Captiong;
            row.RowBorder.Visibility = Visibility.Visible;
            row.RowBorder.Width = Math.Max(0, ActualWidth - SystemParameters.VerticalScrollBarWidth);
            Canvas.SetTop(row.RowBorder, itemIndex * RowHeight);

            // The subscription and map entry must exist before RefreshRow, which looks the row up
            // in visibleRows and returns if it is missing.
            AttachVisibleItem(product);
            visibleRows[product] = row;
            RefreshRow(product);
        }

        /// <summary>
        /// Detaches a row from any product; the IsUpdating flags are set around the resets so the
        /// change handlers skip them.
        /// </summary>
        private void ClearRow(RowElements row)
        {
            row.Product = null;
            row.RowBorder.Visibility = Visibility.Collapsed;
            row.CaptionText.Text = string.Empty;
            row.IsUpdatingCheck = true;
            row.CheckBox.IsChecked = false;
            row.IsUpdatingCheck = false;
            row.IsUpdatingText = true;
            row.ValueBox.Text = string.Empty;
            row.IsUpdatingText = false;
        }

        /// <summary>
        /// Subscribes each product at most once; observedItems guards against a second handler.
        /// </summary>
        private void AttachVisibleItem(AppointmentProductViewModel product)
        {
            var notifyPropertyChanged = product as INotifyPropertyChanged;
            if (notifyPropertyChanged != null && !observedItems.Contains(product))
            {
                notifyPropertyChanged.PropertyChanged += ProductPropertyChanged;
                observedItems.Add(product);
            }
        }

        private void DetachVisibleItems()
        {
            // The loop casts each product to INotifyPropertyChanged; only products that implement
            // it were added.
            foreach (INotifyPropertyChanged product in observedItems)
            {
                if (product != null)
                    product.PropertyChanged -= ProductPropertyChanged;
            }
            observedItems.Clear();
        }

        private void ProductPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var product = sender as AppointmentProductViewModel;
            if (product == null)
                return;

            RefreshRow(product);
        }

        private Border CreateQuantityBorder()
        {
            var border = new Border();
            // A fixed 120×36 box sized for three 40-wide columns holding minus, value and plus.
            border.Width = 120;
            border.Height = 36;
            border.Margin = new Thickness(0, 0, 12, 0);
            border.HorizontalAlignment = HorizontalAlignment.Right;
            border.VerticalAlignment = VerticalAlignment.Center;
            border.BorderThickness = new Thickness(1);
            border.CornerRadius = new CornerRadius(2);
            border.SetResourceReference(Border.BackgroundProperty, "Brush.White0");
            border.SetResourceReference(Border.BorderBrushProperty, "Brush.Gray5");
            return border;
        }

        private Grid CreateQuantityGrid(RowElements row)
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

            var minusButton = CreateQuantityButton("-");
            // The Tag carries the row, so click and text handlers reach whichever product the
            // reused row holds when the event fires.
            minusButton.Tag = row;
            minusButton.Click += MinusButtonClick;
            grid.Children.Add(minusButton);
            row.MinusButton = minusButton;

            var valueBox = CreateQuantityTextBox();
            valueBox.Tag = row;
            Grid.SetColumn(valueBox, 1);
            grid.Children.Add(valueBox);
            row.ValueBox = valueBox;

            var plusButton = CreateQuantityButton("+");
            plusButton.Tag = row;
            plusButton.Click += PlusButtonClick;
            Grid.SetColumn(plusButton, 2);
            grid.Children.Add(plusButton);
            row.PlusButton = plusButton;

            return grid;
        }

        private Button CreateQuantityButton(string content)
        {
            var button = new Button();
            button.Width = 40;
            button.Height = 36;
            button.Content = content;
            button.BorderThickness = new Thickness(0);
            button.Background = Brushes.Transparent;
            button.SetResourceReference(Button.FontFamilyProperty, "Font.FontFamily.Primary");
            // Not focusable, so clicking minus or plus does not take keyboard focus from a
            // quantity box.
            button.Focusable = false;
            button.Cursor = Cursors.Hand;
            button.SetResourceReference(Button.ForegroundProperty, "Brush.Gray2");
            button.FontSize = 16;
            button.FontWeight = FontWeights.Medium;
            return button;
        }

        private TextBox CreateQuantityTextBox()
        {
            var textBox = new TextBox();
            textBox.HorizontalAlignment = HorizontalAlignment.Stretch;
            textBox.VerticalAlignment = VerticalAlignment.Stretch;
            textBox.HorizontalContentAlignment = HorizontalAlignment.Center;
            textBox.VerticalContentAlignment = VerticalAlignment.Center;
            textBox.SetResourceReference(TextBox.FontFamilyProperty, "Font.FontFamily.Primary");
            textBox.BorderThickness = new Thickness(0);
            textBox.Background = Brushes.Transparent;
            textBox.SetResourceReference(TextBox.ForegroundProperty, "Brush.Gray1");
            textBox.FontSize = 16;
            textBox.FontWeight = FontWeights.Medium;
            // PreviewTextInput filters typed text, TextChanged applies each valid value at once,
            // focus events select all and commit on leaving, and Enter moves focus on.
            textBox.PreviewTextInput += QuantityTextBoxPreviewTextInput;
            textBox.TextChanged += QuantityTextBoxTextChanged;
            textBox.GotKeyboardFocus += QuantityTextBoxGotKeyboardFocus;
            textBox.LostKeyboardFocus += QuantityTextBoxLostKeyboardFocus;
            textBox.KeyDown += QuantityTextBoxKeyDown;
            return textBox;
        }

        /// <summary>
        /// The row is found by scanning the pool, and only a user change reaches the product's
        /// IsSelect.
        /// </summary>
        private void CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            var row = FindRowByCheckBox(checkBox);
            if (row == null || row.IsUpdatingCheck || row.Product == null)
                return;

            row.Product.IsSelect = checkBox.IsChecked == true;
        }

        private RowElements FindRowByCheckBox(CheckBox checkBox)
        {
            if (checkBox == null)
                return null;

            for (int i = 0; i < rowPool.Count; i++)
            {
                if (ReferenceEquals(rowPool[i].CheckBox, checkBox))
                    return rowPool[i];
            }

            return null;
        }

        /// <summary>
        /// Plus on an unselected product only selects it; the text is then rewritten from the
        /// product's quantity even if the box has focus.
        /// </summary>
        private void PlusButtonClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var row = button == null ? null : button.Tag as RowElements;
            IncreaseQuantity(row == null ? null : row.Product);
            SetRowQuantityText(row);
        }

        private void MinusButtonClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var row = button == null ? null : button.Tag as RowElements;
            DecreaseQuantity(row == null ? null : row.Product);
            SetRowQuantityText(row);
        }

        private void SetRowQuantityText(RowElements row)
        {
            if (row == null || row.Product == null)
                return;

            row.IsUpdatingText = true;
            // Current-culture format with at most two decimals and no trailing zeros; null shows
            // 0, e.g. 2.50 gives 2.5 and 3 gives 3.
            row.ValueBox.Text = (row.Product.Quantity ?? 0).ToString("0.##", CultureInfo.CurrentCulture);
            row.IsUpdatingText = false;
        }

        /// <summary>
        /// Plus first selects an unselected product without changing its quantity; once selected,
        /// each click adds 1, treating null as 0.
        /// </summary>
        private void IncreaseQuantity(AppointmentProductViewModel product)
        {
            if (product == null)
                return;

            if (!product.IsSelect)
            {
                product.IsSelect = true;
                return;
            }

            product.Quantity = (product.Quantity ?? 0) + 1;
        }

        /// <summary>
        /// Minus does nothing on an unselected product; at 1 or below it deselects instead of
        /// reaching 0, e.g. 2 becomes 1, then 1 deselects and keeps 1.
        /// </summary>
        private void DecreaseQuantity(AppointmentProductViewModel product)
        {
            if (product == null || !product.IsSelect)
                return;

            decimal qty = product.Quantity ?? 0;
            if (qty <= 1)
            {
                product.IsSelect = false;
                return;
            }

            product.Quantity = qty - 1;
        }

        /// <summary>
        /// Syncs a visible row to its product's state; products not in visibleRows are ignored.
        /// </summary>
        private void RefreshRow(AppointmentProductViewModel product)
        {
            RowElements row;
            if (!visibleRows.TryGetValue(product, out row))
                return;

            decimal qty = product.Quantity ?? 0;
            row.IsUpdatingCheck = true;
            row.CheckBox.IsChecked = product.IsSelect;
            row.IsUpdatingCheck = false;

            // Text is not replaced while the user types, so a partial entry ending in the decimal
            // separator is not reformatted mid-edit; LostKeyboardFocus refreshes it afterwards.
            if (!row.ValueBox.IsKeyboardFocusWithin)
            {
                row.IsUpdatingText = true;
                row.ValueBox.Text = qty.ToString("0.##", CultureInfo.CurrentCulture);
                row.IsUpdatingText = false;
            }

            // Minus is enabled only when selected with a positive quantity; plus is always enabled
            // because it also selects.
            row.MinusButton.IsEnabled = product.IsSelect && qty > 0;
            row.PlusButton.IsEnabled = true;
            if (product.IsSelect)
            {
                row.QuantityBorder.SetResourceReference(Border.BackgroundProperty, "Brush.White0");
                row.ValueBox.SetResourceReference(TextBox.ForegroundProperty, "Brush.Gray1");
            }
            else
            {
                row.QuantityBorder.SetResourceReference(Border.BackgroundProperty, "Brush.Gray8");
                row.ValueBox.SetResourceReference(TextBox.ForegroundProperty, "Brush.Gray4");
            }
        }

        private void QuantityTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
                return;

            // Builds the text as it would be once the input replaces the current selection, so
            // typing over selected text is judged on the result.
            string nextText = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength)
                .Insert(textBox.SelectionStart, e.Text);
            // Handled blocks the input; e.g. typing - or a letter yields text that does not parse
            // as a non-negative number and is rejected.
            e.Handled = !IsValidQuantityText(nextText, true);
        }

        private void QuantityTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            var row = textBox == null ? null : textBox.Tag as RowElements;
            // IsUpdatingText skips writes made in code, so formatting a quantity does not apply it
            // back to the product.
            if (row == null || row.Product == null || row.IsUpdatingText)
                return;

            decimal quantity;
            // Empty or unparsable text leaves the product unchanged until focus is lost.
            if (!TryParseQuantity(textBox.Text, out quantity))
                return;

            // Any PropertyChanged this raises reaches RefreshRow, which leaves the focused box's
            // text alone.
            ApplyInputQuantity(row.Product, quantity);
        }

        private void QuantityTextBoxGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
                textBox.SelectAll();
        }

        /// <summary>
        /// On leaving, empty or invalid text falls back to the product's quantity; applying and
        /// refreshing then restores formatted text, and a fallback of 0 or null deselects the
        /// product.
        /// </summary>
        private void QuantityTextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            var row = textBox == null ? null : textBox.Tag as RowElements;
            if (row == null || row.Product == null)
                return;

            decimal quantity;
            if (!TryParseQuantity(textBox.Text, out quantity))
                quantity = row.Product.Quantity ?? 0;

            ApplyInputQuantity(row.Product, quantity);
            RefreshRow(row.Product);
        }

        private void QuantityTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;

            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // Moving focus on triggers LostKeyboardFocus, which commits the value.
                textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
            }
        }

        private bool IsValidQuantityText(string text, bool allowEmpty)
        {
            if (string.IsNullOrWhiteSpace(text))
                return allowEmpty;

            decimal quantity;
            return TryParseQuantity(text, out quantity);
        }

        /// <summary>
        /// Parses with the current culture and NumberStyles.Number, which allows a sign, thousands
        /// separators and a decimal point; negative values parse but return false.
        /// </summary>
        private bool TryParseQuantity(string text, out decimal quantity)
        {
            quantity = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out quantity))
                return false;

            return quantity >= 0;
        }

        /// <summary>
        /// A positive quantity selects the product and stores it; zero only deselects and keeps the
        /// stored quantity, e.g. typing 0 over 3 unchecks the row and the box shows 3 again after
        /// focus leaves.
        /// </summary>
        private void ApplyInputQuantity(AppointmentProductViewModel product, decimal quantity)
        {
            if (quantity > 0)
            {
                if (!product.IsSelect)
                    product.IsSelect = true;

                product.Quantity = quantity;
                return;
            }

            product.IsSelect = false;
        }

        private void ScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // ExtentHeightChange covers the canvas height set in RebuildItems, and
            // ViewportHeightChange covers resizes of the scroll viewer.
            if (e.VerticalChange != 0 || e.ViewportHeightChange != 0 || e.ExtentHeightChange != 0)
                UpdateVisibleRows();

            if (e.VerticalChange == 0)
                return;
            // Only a vertical scroll that reaches the bottom continues; e.g. offset 470 plus
            // viewport 530 equals extent 1000, so AddProduct is called.
            if (scrollViewer.VerticalOffset + scrollViewer.ViewportHeight < scrollViewer.ExtentHeight)
                return;

            // If the data context is not an AppointmentSearchProductViewModel, reaching the bottom
            // does nothing.
            var viewModel = DataContext as AppointmentSearchProductViewModel;
            if (viewModel != null)
                viewModel.AddProduct();
        }

        /// <summary>
        /// Holds one pooled row's controls and the product it shows now; the two flags mark writes
        /// made in code so the change handlers ignore them.
        /// </summary>
        private class RowElements
        {
            public Border RowBorder;
            public AppointmentProductViewModel Product;
            public CheckBox CheckBox;
            public TextBlock CaptionText;
            public TextBox ValueBox;
            public bool IsUpdatingText;
            public bool IsUpdatingCheck;
            public Button MinusButton;
            public Button PlusButton;
            public Border QuantityBorder;
        }
    }
}

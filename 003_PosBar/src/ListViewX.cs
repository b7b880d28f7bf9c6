/*
 * Owner-drawn ListView that paints each item as a filled rounded rectangle with a centered image
 * and text, and lets the user reorder items by dragging. OnItemDrag starts the drag with the
 * selected items as data. OnDragOver positions the insertion mark from the cursor, and OnDragLeave
 * hides it. OnDragDrop reads the same collection back and moves each item to the marked slot. Item
 * spacing is set through a Win32 message, and a click handler can keep earlier selections when
 * multi-select mode is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PosBar
{
    public class ListViewX : ListView
    {
        /// <summary>
        /// LVM_FIRST (0x1000) plus 53 is the list-view message that sets icon spacing; its lParam
        /// carries width in the low word and height in the high word.
        /// </summary>
        private const int LVM_SETICONSPACING = 0x1000 + 53;
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, int lParam);

        protected Color _selectedColor = Color.FromArgb(203, 99, 110);
        protected Color _itemColor = Color.FromArgb(85, 204, 221);
        protected bool _multiSelected = false;

        public ListViewX() : base()
        {
            this.AllowDrop = true;
            // OwnerDraw routes painting through OnDrawItem, and AllowDrop is required for the drag
            // handlers below to receive drops.
            this.OwnerDraw = true;
            this.DoubleBuffered = true;

            this.InsertionMark.Color = Color.Black;

            // Compares items by their current Index, so sorting leaves the order produced by drag
            // moves unchanged.
            this.ListViewItemSorter = new ListViewIndexComparer();
        }

        private List<ListViewItem> currSelectedItems = new List<ListViewItem>();


        [Category("外观"), DefaultValue(typeof(Color), "#FFFFFF")]
        public Color SelectedColor
        {
            get { return _selectedColor; }
            set { _selectedColor = value; }
        }

        [Category("外观"), DefaultValue(typeof(Color), "#FFFFFF")]
        public Color ItemColor
        {
            get { return _itemColor; }
            set { _itemColor = value; }
        }

        public Size ItemSize
        {
            set
            {
                // Reading Handle creates the native window if it does not exist yet; the size is
                // packed by makeLong, so 80 by 100 becomes 6553680.
                SendMessage(this.Handle, LVM_SETICONSPACING, IntPtr.Zero, makeLong(value.Width, value.Height));
            }
        }

        protected override void InitLayout()
        {
            base.InitLayout();
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            this.DoDragDrop(this.SelectedItems, DragDropEffects.Move);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);

            drgevent.Effect = drgevent.AllowedEffect;
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            Point point = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            int index = this.InsertionMark.NearestIndex(point);

            // NearestIndex returns -1 when no item is near; that value is still assigned below,
            // which hides the mark.
            if (index > -1)
            {
                Rectangle itemBounds = this.GetItemRect(index);
                // A point right of the item's horizontal midpoint means the drop goes after it;
                // with bounds 0..100, X = 60 sets AppearsAfterItem.
                if (point.X > itemBounds.Left + (itemBounds.Width / 2))
                {
                    this.InsertionMark.AppearsAfterItem = true;
                }
                else
                {
                    this.InsertionMark.AppearsAfterItem = false;
                }
            }
            this.InsertionMark.Index = index;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            this.InsertionMark.Index = -1;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            int insertIndex = this.InsertionMark.Index;

            if (insertIndex != -1)
            {

                if (this.InsertionMark.AppearsAfterItem)
                {
                    insertIndex++;
                }

                // Data is the SelectedItems collection passed to DoDragDrop; copying it to an
                // array first keeps the loop independent of changes to Items.
                ListView.SelectedListViewItemCollection items = drgevent.Data.GetData(typeof(ListView.SelectedListViewItemCollection)) as ListView.SelectedListViewItemCollection;
                if (items != null)
                {
                    ListViewItem[] movedItems = new ListViewItem[items.Count];
                    items.CopyTo(movedItems, 0);
                    foreach (ListViewItem lvi in movedItems)
                    {
                        // The clone is inserted before the original is removed, so insertIndex
                        // still matches the position the item should take when the insert happens.
                        this.Items.Insert(insertIndex, lvi.Clone() as ListViewItem);
                        // Example: A B C D, drag D before B gives insertIndex 1. Inserting the
                        // clone yields A D' B C D; D's index 4 exceeds 1, so insertIndex becomes
                        // 2, and removing D leaves A D' B C with the next slot right after D'.
                        // When the original sat before the slot, removing it shifts the clone down
                        // instead, so insertIndex already points after the clone.
                        if (lvi.Index > insertIndex)
                        {
                            insertIndex++;
                        }
                        this.Items.Remove(lvi);
                    }
                }
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // The item body is painted here, so default drawing is turned off.
            e.DrawDefault = false;

            ListViewItem lvi = e.Item;
            Rectangle rect = e.Bounds;
            Graphics graphics = e.Graphics;

            drawImageBackground(graphics, rect, lvi.Selected);

            if (lvi.ImageList != null && lvi.ImageIndex > -1)
            {
                int width = lvi.ImageList.ImageSize.Width;
                int height = lvi.ImageList.ImageSize.Height;
                // Centers the image: a 100-wide bounds and a 32-wide image put it at rect.X + 34.
                int x = rect.X + (rect.Width - width) / 2;
                int y = rect.Y + (rect.Height - height) / 2;
                Rectangle imgRect = new Rectangle(x, y, width, height);
                Image image = lvi.ImageList.Images[lvi.ImageIndex];
                graphics.DrawImage(image, imgRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
            }

            e.DrawText(TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.PathEllipsis);
        }

        protected override void OnClick(EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = this.SelectedItems;
            // With _multiSelected on, selections accumulate across clicks, and any remembered item
            // no longer selected after the click is selected again; otherwise the remembered list
            // is emptied.
            if (_multiSelected && selectedItems != null && selectedItems.Count > 0)
            {
                foreach (ListViewItem item in selectedItems)
                {
                    currSelectedItems.Add(item);
                }
            }
            else
            {
                currSelectedItems.Clear();
            }
            base.OnClick(e);

            if (_multiSelected)
            {
                foreach (ListViewItem item1 in currSelectedItems)
                {
                    if (item1.Selected == false)
                    {
                        item1.Selected = true;
                    }
                }
            }
        }

        private void drawImageBackground(Graphics graphics, Rectangle rect, bool isSelected)
        {
            drawRoundRect(graphics, rect.X, rect.Y, rect.Width - 1, rect.Height, isSelected);
        }

        private void drawRoundRect(Graphics graphics, float x, float y, float width, float height, bool isSelected)
        {
            // Twelve points trace the bounds with each corner cut by two pixels in two one-pixel
            // steps; FillPath treats the open figure as closed when filling.
            PointF[] pointFS = new PointF[]
            {
                new PointF(x + 2, y),
                new PointF(x + width - 2, y),
                new PointF(x + width - 1, y + 1),
                new PointF(x + width, y + 2),
                new PointF(x + width, y + height - 2),
                new PointF(x + width - 1, y + height - 1),
                new PointF(x + width - 2, y + height),
                new PointF(x + 2, y + height),
                new PointF(x + 1, y + height - 1),
                new PointF(x, y + height - 2),
                new PointF(x, y + 2),
                new PointF(x + 1, y + 1)
            };
            using (GraphicsPath gpath = new GraphicsPath())
            {
                gpath.AddLines(pointFS);
                using (SolidBrush brush = new SolidBrush(isSelected ? this.SelectedColor : this.ItemColor))
                {
                    graphics.FillPath(brush, gpath);
                }
            }
        }

        private int makeLong(int lowPart, int highPart)
        {
            // Packs width into the low 16 bits and height into the high 16 bits, the layout
            // LVM_SETICONSPACING expects.
            return (ushort)lowPart | (highPart << 16);
        }

        private class ListViewIndexComparer : System.Collections.IComparer
        {
            private ListViewItem lviX = null;
            private ListViewItem lviY = null;

            /// <summary>
            /// Returns the index difference, or -1 if either argument is not a ListViewItem.
            /// </summary>
            public int Compare(object x, object y)
            {
                lviX = x as ListViewItem;
                lviY = y as ListViewItem;

                if (lviX != null && lviY != null)
                {
                    return lviX.Index - lviY.Index;
                }

                return -1;
            }
        }
    }
}

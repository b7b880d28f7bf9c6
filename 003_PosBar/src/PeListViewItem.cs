/*
 * A ListViewItem that also carries a source image and a selected-state image, both public fields
 * defaulting to null; the second constructor sets Text and ImageIndex.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PosBar
{
    public class PeListViewItem : ListViewItem
    {
        /// <summary>
        /// 用于可以抛出的图层
        /// </summary>
        public Image SourceImage = null;

        /// <summary>
        /// 选中后要显示的图片
        /// </summary>
        public Image SelectedImage = null;

        public PeListViewItem() : base()
        {
        }

        public PeListViewItem(string text, int imageIndex) : base()
        {
            this.Text = text;
            this.ImageIndex = imageIndex;
        }
    }
}

using System.Drawing;
using System.IO;

namespace Woodpecker.Properties
{
    /// <summary>
    /// 窗体用到的图片资源, embedded in the assembly.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// 关闭按钮图片 (12×12; a blank placeholder).
        /// </summary>
        internal static Bitmap close1
        {
            get { return Load("Woodpecker.Properties.close1.png"); }
        }

        private static Bitmap Load(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(name))
            using (Bitmap image = new Bitmap(stream))
            {
                // A copy, so the bitmap does not depend on the stream that is closed here.
                return new Bitmap(image);
            }
        }
    }
}

// Stand-in for the POS client's WPF kit: asks the client to show a product's picture large.
using System.Windows;

namespace PeltaLin.Domain.Events
{
    public class ProductThumbnailEventArgs
    {
        public string ProductimagePath { get; set; }
        public Window OwnerWindow { get; set; }
    }

    public class ProductThumbnailEvent : PeltaLinEvent<ProductThumbnailEventArgs>
    {
    }
}

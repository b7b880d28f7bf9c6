using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace Woodpecker.Tools
{
    /// <summary>
    /// 标签打印机信息: the label sizes (width*height in mm) of the client's templates for sale tags,
    /// product tags and price tags; key and value are the size.
    /// </summary>
    class GetTapDeviceInfo
    {
        public List<KeyValueItem> saleTagTemplateList = Sizes("40*30", "50*30", "60*40");
        public List<KeyValueItem> productTagTemplateList = Sizes("40*30", "60*40", "70*50");
        public List<KeyValueItem> priceTagTemplateList = Sizes("60*40", "70*38", "80*50");

        private static List<KeyValueItem> Sizes(params string[] sizes)
        {
            List<KeyValueItem> list = new List<KeyValueItem>();
            foreach (string size in sizes)
            {
                list.Add(new KeyValueItem { key = size, value = size });
            }
            return list;
        }
    }
}

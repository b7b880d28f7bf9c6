// Stand-in for the POS client (PosTouch): its product catalogue, in memory (a few boarding services and goods).
using System.Collections.Generic;
using System.Linq;

namespace PeltaLin.Domain.Repositories.Implementations
{
    using PeltaLin.Domain.Objects;

    public class ProductRepository : IProductRepository
    {
        public static List<Product> Products { get; } = new List<Product>
        {
            new Product { uId = 501, name = "猫寄养", barcode = "501", pinyin = "mjy", sellPrice = 60m, noStock = 1 },
            new Product { uId = 502, name = "狗寄养", barcode = "502", pinyin = "gjy", sellPrice = 80m, noStock = 1 },
            new Product { uId = 503, name = "洗澡", barcode = "503", pinyin = "xz", sellPrice = 50m, noStock = 1 },
            new Product { uId = 601, name = "猫粮", barcode = "601", pinyin = "ml", sellPrice = 15m, noStock = 0 }
        };

        public IEnumerable<Product> GetPoductList()
        {
            return Products.ToList();
        }

        public IEnumerable<Product> GetPoductListByUids(IEnumerable<long> uids)
        {
            var set = new HashSet<long>(uids ?? Enumerable.Empty<long>());
            return Products.Where(o => set.Contains(o.uId)).ToList();
        }

        public Product GetProductByUId(long uid)
        {
            return Products.FirstOrDefault(o => o.uId == uid);
        }

        public IEnumerable<Product> GetProductForAppointment()
        {
            return Products.ToList();
        }
    }
}

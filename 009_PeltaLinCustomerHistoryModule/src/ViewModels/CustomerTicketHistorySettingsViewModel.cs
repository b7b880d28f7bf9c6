using System.Collections.Generic;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;

namespace PeltaLin.CustomerHistoryModule.ViewModels
{
    /// <summary>
    /// 消费历史显示设置
    /// Which columns the purchase history shows. They are kept in the client's settings of this
    /// machine (CustomerTicketHistoryColumns, the names of the shown columns); with none kept, all show.
    /// </summary>
    public class CustomerTicketHistorySettingsViewModel : Bindable
    {
        private const string ProductImageColumn = "ProductImage";
        private const string ProductBarcodeColumn = "ProductBarcode";
        private const string GuiderColumn = "Guider";
        private const string PayMethodColumn = "PayMethod";

        public CustomerTicketHistorySettingsViewModel()
        {
            var value = ObjectsContainer.GetObject<ISystemSettingRepository>().GetValue(SystemSettingKey.CustomerTicketHistoryColumns, "");
            var columns = string.IsNullOrEmpty(value)
                              ? new[] { ProductImageColumn, ProductBarcodeColumn, GuiderColumn, PayMethodColumn }
                              : value.Split(',');
            showProductImage = columns.Contains(ProductImageColumn);
            showProductBarcode = columns.Contains(ProductBarcodeColumn);
            showGuider = columns.Contains(GuiderColumn);
            showPayMethod = columns.Contains(PayMethodColumn);
        }

        private bool showProductImage;
        /// <summary>
        /// 显示商品图片
        /// </summary>
        public bool ShowProductImage
        {
            get { return showProductImage; }
            set { showProductImage = value; RaiseNotifyPropertyChanged("ShowProductImage"); }
        }

        private bool showProductBarcode;
        /// <summary>
        /// 显示商品条码
        /// </summary>
        public bool ShowProductBarcode
        {
            get { return showProductBarcode; }
            set { showProductBarcode = value; RaiseNotifyPropertyChanged("ShowProductBarcode"); }
        }

        private bool showGuider;
        /// <summary>
        /// 显示导购员
        /// </summary>
        public bool ShowGuider
        {
            get { return showGuider; }
            set { showGuider = value; RaiseNotifyPropertyChanged("ShowGuider"); }
        }

        private bool showPayMethod;
        /// <summary>
        /// 显示支付方式
        /// </summary>
        public bool ShowPayMethod
        {
            get { return showPayMethod; }
            set { showPayMethod = value; RaiseNotifyPropertyChanged("ShowPayMethod"); }
        }

        private string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            private set { errorMessage = value; RaiseNotifyPropertyChanged("ErrorMessage"); }
        }

        /// <summary>
        /// 保存设置: false, and nothing kept, when every column is switched off.
        /// </summary>
        public bool SaveSettings()
        {
            var columns = new List<string>();
            if (ShowProductImage)
            {
                columns.Add(ProductImageColumn);
            }
            if (ShowProductBarcode)
            {
                columns.Add(ProductBarcodeColumn);
            }
            if (ShowGuider)
            {
                columns.Add(GuiderColumn);
            }
            if (ShowPayMethod)
            {
                columns.Add(PayMethodColumn);
            }
            if (columns.Count == 0)
            {
                ErrorMessage = LocalizeExtensions.Localize("请至少选择一列显示");
                return false;
            }
            ErrorMessage = null;
            ObjectsContainer.GetObject<ISystemSettingRepository>().Set(SystemSettingKey.CustomerTicketHistoryColumns, string.Join(",", columns), "");
            return true;
        }
    }
}

using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using Woodpecker.Tools;
using Woodpecker.Upload.CommandProtoc;
using WoodpeckerClient.WoodpeckerUpload;

namespace Woodpecker.Command.CommandHandles
{
    /// <summary>
    /// Collects receipt printers, label printers and mobile pay channels into one reply. Every
    /// value is a list serialized to a JSON string.
    /// </summary>
    public class GetDevicesInfoHandle : ICommandHandle
    {
        public void handleMessage(ResponseCommandPackage responsePackage,
            Func<RequestCommandPackage, int> addRequsetMessage, DataSourceContainer dataSourceContainer)
        {
            Dictionary<string, string> infoDic = new Dictionary<string, string>();
            //小票打印驱动以及相关设备信息
            GetDrivePrinterInfo drivePrinterInfo = new GetDrivePrinterInfo();
            List<KeyValueItem> printPorts = GetDrivePrinterInfo.GetUSBRegistryList();
            List<KeyValueItem> printfonts = drivePrinterInfo.GetFontsInfo();
            List<KeyValueItem> printSizes = drivePrinterInfo.GetFontSizesInfo();
            List<KeyValueItem> printDrives = drivePrinterInfo.GetPrintersInfo();
            string printPortsStr = Newtonsoft.Json.JsonConvert.SerializeObject(printPorts);
            string printfontsStr = Newtonsoft.Json.JsonConvert.SerializeObject(printfonts);
            string printSizesStr = Newtonsoft.Json.JsonConvert.SerializeObject(printSizes);
            string printDrivesStr = Newtonsoft.Json.JsonConvert.SerializeObject(printDrives);
            infoDic.Add("UsbPrintName", printPortsStr);
            infoDic.Add("TicketFamilies", printfontsStr);
            infoDic.Add("TicketSize", printSizesStr);
            infoDic.Add("DriveType", printDrivesStr);
            //标签打印机相关设备信息
            GetTapDeviceInfo getTapDeviceInfo = new GetTapDeviceInfo();
            // Label ports, fonts, sizes and drivers come from the same GetDrivePrinterInfo calls
            // as the receipt values. getTapDeviceInfo supplies only the three template lists.
            List<KeyValueItem> labalPrintPorts = GetDrivePrinterInfo.GetUSBRegistryList();
            List<KeyValueItem> labalPrintfonts = drivePrinterInfo.GetFontsInfo();
            List<KeyValueItem> labalPrintSizes = drivePrinterInfo.GetFontSizesInfo();
            List<KeyValueItem> labalPrintDrives = drivePrinterInfo.GetPrintersInfo();
            string labalPrintPortsStr = Newtonsoft.Json.JsonConvert.SerializeObject(labalPrintPorts);
            string labalPrintfontsStr = Newtonsoft.Json.JsonConvert.SerializeObject(labalPrintfonts);
            string labalPrintSizesStr = Newtonsoft.Json.JsonConvert.SerializeObject(labalPrintSizes);
            string saleTemplateSizesStr = Newtonsoft.Json.JsonConvert.SerializeObject(getTapDeviceInfo.saleTagTemplateList);
            string productTemplateSizesStr = Newtonsoft.Json.JsonConvert.SerializeObject(getTapDeviceInfo.productTagTemplateList);
            string priceTemplateSizesStr = Newtonsoft.Json.JsonConvert.SerializeObject(getTapDeviceInfo.priceTagTemplateList);
            string labalPrintDrivesStr = Newtonsoft.Json.JsonConvert.SerializeObject(labalPrintDrives);
            infoDic.Add("LabelPrinterUSB", labalPrintPortsStr);
            infoDic.Add("SaleTagTemplate", saleTemplateSizesStr);
            infoDic.Add("ProductTagTemplate", productTemplateSizesStr);
            infoDic.Add("PriceTagTemplate", priceTemplateSizesStr);
            infoDic.Add("LabelDriveName", labalPrintDrivesStr);
            infoDic.Add("LabelFont", labalPrintfontsStr);
            infoDic.Add("LabelSize", labalPrintSizesStr);
            var thirdPayMethods = dataSourceContainer.GetContainerObject<IPaymentRepository>()
                .GetThirdPayments(false);
            // Only whole-order mode counts. 通联 matches both filters, so one such record turns on
            // both channels.
            List<PayMethodSwitch> webChatPays = thirdPayMethods.Where(o => (o.PayChannel == PayChannel.微信 || o.PayChannel == PayChannel.通联) && o.GetThirdPayMode() == ThirdPayMode.整单模式).ToList();
            List<PayMethodSwitch> aliPays = thirdPayMethods.Where(o => (o.PayChannel == PayChannel.支付宝 || o.PayChannel == PayChannel.通联) && o.GetThirdPayMode() == ThirdPayMode.整单模式).ToList();
            List<KeyValueItem> weChatsChannelList = new List<KeyValueItem>();
            List<KeyValueItem> aliChannelList = new List<KeyValueItem>();
            
            // When nothing matches, the key is left out entirely, so the receiver gets no entry
            // rather than an empty list. The entry holds one fixed item however many methods
            // match.
            if (webChatPays.Count >= 1)
            {
                weChatsChannelList = new List<KeyValueItem>()
                {
                    { new KeyValueItem(){ key = "13" , value = "微信" } }
                };//微信对应这13
                string weChatsChannelListStr = Newtonsoft.Json.JsonConvert.SerializeObject(weChatsChannelList);
                infoDic.Add("WechatPayChannel", weChatsChannelListStr);
            }
            if (aliPays.Count >= 1)
            {
                aliChannelList = new List<KeyValueItem>()
                {
                    { new KeyValueItem(){ key = "11" , value = "支付宝" } }
                };//支付宝对应这11
                string aliChannelListStr = Newtonsoft.Json.JsonConvert.SerializeObject(aliChannelList);
                infoDic.Add("AlipayChannel", aliChannelListStr);
            }

            RequestCommandPackage command = new RequestCommandPackage();
            command.commandType = RequestCommandType.NOP;
            command.seq = responsePackage.seq;
            command.timestamp = Auth.AuthManageUtils.GetNowTimeStamp();
            // The package's dictionary is replaced by infoDic, so every key must be added before
            // this line.
            command.commandInfos = infoDic;
            addRequsetMessage(command);
        }
    }
}

/*
 * Turns a foster appointment into printable ticket text and queues it on the app printer.
 * PrintWithChoice asks the user through a dialog page which document to print. It then builds
 * either an agreement from a template file or a deposit receipt assembled line by line. The
 * agreement template lives on disk: EnsureAgreementTemplate creates it with built-in default text
 * when it is absent, and every agreement print rereads it, so edits to the file take effect. Both
 * documents share the customer name and phone helpers, which mask values according to a user
 * setting or, on the receipt, a fixed phone pattern.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Helpers;
using PeltaLin.PetFosterageModule.Views;
using PeltaLin.UIKit.Controls;
using PosTouch;
using PosTouch.P;

namespace PeltaLin.PetFosterageModule.Printing
{
    /// <summary>
    /// 宠物寄养打印服务
    /// </summary>
    public static class PetFosteragePrintService
    {
        /// <summary>
        /// File name of the agreement template, looked up inside the directory returned by
        /// GetTemplateDirectory.
        /// </summary>
        private const string AgreementTemplateFileName = "PetFosterTemp.dpt";

        public static void PrintWithChoice(AppointmentModel appointment, int printNum, Window ownerWindow)
        {
            // A null appointment returns before the selector dialog is shown.
            if (appointment == null)
            {
                return;
            }

            // Only type 0 (agreement) and type 2 (deposit receipt) lead to printing; any other
            // returned value prints nothing.
            int printType = ShowPrintTypeSelector(ownerWindow);
            if (printType == 0)
            {
                PrintAgreement(appointment, printNum);
            }
            else if (printType == 2)
            {
                PrintDepositReceipt(appointment);
            }
        }

        public static string EnsureAgreementTemplate()
        {
            // The directory is created first so that WriteAllText below has a folder to write
            // into.
            string templatePath = GetTemplateDirectory();
            if (!Directory.Exists(templatePath))
            {
                Directory.CreateDirectory(templatePath);
            }

            string agreementTemplate = Path.Combine(templatePath, AgreementTemplateFileName);
            // An existing file is never overwritten, so a customised template is kept; only a
            // missing file gets the default text, written as UTF-8.
            if (!File.Exists(agreementTemplate))
            {
                File.WriteAllText(agreementTemplate, GetDefaultAgreementTemplate(), Encoding.UTF8);
            }

            return agreementTemplate;
        }

        private static void PrintAgreement(AppointmentModel appointment, int printNum)
        {
            string content = BuildAgreementContent(appointment);
            // Passes printNum where the receipt passes 1, and uses a localized title where the
            // receipt's title is empty.
            AppPrinter.getAppPrinter().AddTicketItem("宠物寄养".Localize(), new TextTemp(content), false, printNum, false, "");
        }

        private static void PrintDepositReceipt(AppointmentModel appointment)
        {
            string content = BuildDepositReceiptContent(appointment);
            AppPrinter.getAppPrinter().AddTicketItem("", new TextTemp(content), false, 1, false, "");
        }

        private static int ShowPrintTypeSelector(Window ownerWindow)
        {
            var page = new PetFosteragePrintTypePage();
            INavigationWindowService navigationWindow;
            // The selection is read from the page after ShowDialogWindow returns, so the page must
            // set SelectedPrintType before it closes.
            NavigationWindowService.ShowDialogWindow(page, ownerWindow, out navigationWindow);
            return page.SelectedPrintType;
        }

        private static string BuildAgreementContent(AppointmentModel appointment)
        {
            // The file is reread on every print, so template changes apply without a restart.
            string template = File.ReadAllText(EnsureAgreementTemplate());
            int serviceDays = 0;
            if (appointment.beginDateTime.HasValue && appointment.endDateTime.HasValue)
            {
                // Counts calendar days inclusively and ignores times: a start on day 3 at 18:00
                // and an end on day 5 at 09:00 give (5 - 3) + 1 = 3. The count stays 0 when either
                // date is missing.
                serviceDays = (appointment.endDateTime.Value.Date - appointment.beginDateTime.Value.Date).Days + 1;
            }

            // Placeholders are replaced first, then the [[ ]] and [% %] markers become the
            // printer's big, bold and normal font codes. A null value, such as missing remarks,
            // removes its placeholder. Missing dates print blank year, month and day slots, and
            // any sex code other than "1" prints 母.
            return template
                .Replace("#{店名}", SecurityContext.Account.Company)
                .Replace("#{会员姓名}", GetCustomerName(appointment))
                .Replace("#{电话}", GetCustomerTel(appointment, true))
                .Replace("#{宠物名字}", appointment.serviceObjectName)
                .Replace("#{品种}", appointment.serviceObjectTypeName)
                .Replace("#{性别}", appointment.serviceObjectSex == "1" ? "公" : "母")
                .Replace("#{寄养开始时间}", appointment.beginDateTime.HasValue ? appointment.beginDateTime.Value.ToString("yyyy年MM月dd日") : "     年    月    日")
                .Replace("#{寄养结束时间}", appointment.endDateTime.HasValue ? appointment.endDateTime.Value.ToString("yyyy年MM月dd日") : "     年    月    日")
                .Replace("#{备注}", appointment.remarks)
                .Replace("#{乙方电话}", SecurityContext.Account.Tel)
                .Replace("#{共计几天}", serviceDays.ToString())
                .Replace("#{结账时间}", appointment.createdDatetime.HasValue ? appointment.createdDatetime.Value.ToString("yyyy-MM-dd HH:mm:ss") : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                .Replace("[[", TicketPrinter.bigFont)
                .Replace("]]", TicketPrinter.normalFont)
                .Replace("[%", TicketPrinter.blodFont)
                .Replace("%]", TicketPrinter.normalFont);
        }

        private static string BuildDepositReceiptContent(AppointmentModel appointment)
        {
            // A null beReservedorUid is looked up as uid 0; when no guider is found, the line
            // prints 无.
            var guiderRepository = ObjectsContainer.GetObject<IGuiderRepository>(false);
            var guider = guiderRepository.GetGuiderByUId(appointment.beReservedorUid ?? 0);
            // Separator line, cut to the ticket's print width.
            string separate = StringHelper.SubStr("-----------------------------------------------", PosTouch.GlobalProperty.TicketPrintSize, "", true);

            StringBuilder sbContent = new StringBuilder();
            // The title is centred over half of TicketPrintSize.
            sbContent.AppendLine(StringHelper.PushCenter(string.Format("{0}寄养小票", SecurityContext.Account.Company), PosTouch.GlobalProperty.TicketPrintSize / 2));
            sbContent.AppendLine("收银员：" + Cashier.Current.Name);
            sbContent.AppendLine("导购员：" + (guider != null ? guider.Name : "无"));
            sbContent.AppendLine("提交时间：" + (appointment.createdDatetime.HasValue ? appointment.createdDatetime.Value.ToString("yyyy-MM-dd HH:mm:ss") : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            sbContent.AppendLine(separate);
            sbContent.AppendLine("会员姓名：" + GetCustomerName(appointment));
            sbContent.AppendLine("会员手机号：" + GetCustomerTel(appointment, false));
            sbContent.AppendLine("宠物昵称：" + appointment.serviceObjectName);
            sbContent.AppendLine("寄养时间：" + string.Format("{0}-{1}",
                appointment.beginDateTime.HasValue ? appointment.beginDateTime.Value.ToString("yyyy年MM月dd日") : "     年    月    日",
                appointment.endDateTime.HasValue ? appointment.endDateTime.Value.ToString("yyyy年MM月dd日") : "     年    月    日"));

            // Fosterage items come first, then sale items; the sale block closes with its own
            // separator.
            AppendFosterageProducts(sbContent, separate, appointment);
            AppendSaleProducts(sbContent, separate, appointment);

            sbContent.AppendLine("备注：" + appointment.remarks);
            sbContent.Append("预存金额：");
            sbContent.Append(TicketPrinter.blodFont);
            // A null prepayment prints as 0, switched to bold and then reset to the normal font.
            sbContent.Append(AppConvert.ToString(appointment.prepayAount ?? 0m));
            sbContent.Append(TicketPrinter.normalFont);
            sbContent.AppendLine();
            sbContent.AppendLine();
            return sbContent.ToString();
        }

        private static void AppendFosterageProducts(StringBuilder sbContent, string separate, AppointmentModel appointment)
        {
            sbContent.AppendLine(separate);
            // The header pads the name column to TicketPrintSize - 21, the same width
            // AppendProductRow uses, so the price heading lines up with the row prices.
            sbContent.AppendLine(StringHelper.PadRight("寄养项目", PosTouch.GlobalProperty.TicketPrintSize - 21, " ", true) + "单价");
            AppendProductRows(sbContent, appointment, 1, false);
        }

        private static void AppendSaleProducts(StringBuilder sbContent, string separate, AppointmentModel appointment)
        {
            sbContent.AppendLine(separate);
            sbContent.AppendLine(StringHelper.PadRight("商品名称", PosTouch.GlobalProperty.TicketPrintSize - 21, " ", true) + "单价   数量");
            AppendProductRows(sbContent, appointment, 2, true);
            sbContent.AppendLine(separate);
        }

        private static void AppendProductRows(StringBuilder sbContent, AppointmentModel appointment, int productType, bool appendQuantity)
        {
            // With no products, the section header is still printed, just with no rows under it.
            if (appointment.products == null || appointment.products.Count == 0)
            {
                return;
            }

            var productRepository = ObjectsContainer.GetObject<IProductRepository>(false);
            var productUids = appointment.products.Select(item => item.productUid).Distinct().ToList();
            // Fetches all needed products in one query over distinct uids. Each appointment item
            // still yields its own row, so a repeated uid prints more than once.
            var products = productRepository.GetPoductListByUids(productUids).ToList();

            foreach (var item in appointment.products)
            {
                // Section type 1 also takes items of type 0; any other section type needs an exact
                // match. Items whose product the repository did not return are skipped.
                bool matchType = productType == 1 ? (item.productType == 1 || item.productType == 0) : item.productType == productType;
                if (!matchType)
                {
                    continue;
                }

                var product = products.FirstOrDefault(p => p.uId == item.productUid);
                if (product == null)
                {
                    continue;
                }

                AppendProductRow(sbContent, item, product, appendQuantity);
            }
        }

        private static void AppendProductRow(StringBuilder sbContent, AppointmentProduct item, Product product, bool appendQuantity)
        {
            // Wraps the product name by inserting line breaks with StringHelper.Insert at
            // TicketPrintSize - 25, then splitting on those breaks.
            string[] subLines = StringHelper.Insert(BuildProductName(item, product), PosTouch.GlobalProperty.TicketPrintSize - 25, "\n", true, 1).Split(new[] { "\n" }, StringSplitOptions.None);
            StringBuilder lineBuilder = new StringBuilder();

            for (int i = 0; i < subLines.Length; i++)
            {
                if (i > 0)
                {
                    lineBuilder.Append("\n");
                }

                lineBuilder.Append(StringHelper.PadRight(subLines.Length > i ? subLines[i] : "", PosTouch.GlobalProperty.TicketPrintSize - 21, " ", true));
                // Only the first wrapped line carries the price column, plus quantity when
                // requested; continuation lines hold padded name text only. Each value column is
                // padded to 7, so with quantity the right part is 14 characters wide; with a print
                // size of 48, the name column would be 27.
                if (i == 0)
                {
                    // The "0.##" format drops trailing zeros: 12.50 prints as 12.5, and 8.00
                    // prints as 8.
                    string priceColumn = StringHelper.PadRight(product.sellPrice.ToString("0.##"), 7, " ", true);
                    if (appendQuantity)
                    {
                        priceColumn += StringHelper.PadRight(item.quantity.ToString("0.##"), 7, " ", true);
                    }
                    lineBuilder.Append(priceColumn);
                }
            }

            sbContent.AppendLine(lineBuilder.ToString());
        }

        private static string BuildProductName(AppointmentProduct item, Product product)
        {
            // When attribute6 is present, it is appended to the name directly, with no separator.
            string productName = product.name + (string.IsNullOrEmpty(product.attribute6) ? "" : product.attribute6);
            if (item.attributes == null || item.attributes.Count == 0)
            {
                return productName;
            }

            var attrList = new List<string>();
            foreach (var attribute in item.attributes)
            {
                // Each attribute becomes its name followed by its discount price, with null
                // treated as 0. The joined result reads name(attribute1price1,attribute2price2).
                attrList.Add(string.Format("{0}{1}", attribute.attributeName, AppConvert.ToMoney(attribute.discountPrice ?? 0m, false)));
            }

            return string.Format("{0}({1})", productName, string.Join(",", attrList.ToArray()));
        }

        private static string GetCustomerName(AppointmentModel appointment)
        {
            string customerName = appointment.customerName;
            // Masks only when the hide-customer-info setting equals "1" and the name is exactly 11
            // characters long; other names print unchanged.
            if (ObjectsContainer.GetObject<IUserConfigRepository>(false).EqualsValue(UserConfigKeys.Appointment_Hide_Custom_Info, "1") &&
                !string.IsNullOrEmpty(customerName) &&
                customerName.Length == 11)
            {
                customerName = HideInfoHelper.HideSensitiveInfo(customerName, 3, 4, false);
            }
            return customerName;
        }

        private static string GetCustomerTel(AppointmentModel appointment, bool useSetting)
        {
            string tel = appointment.customerTel;
            // A null or empty phone number is returned as it is.
            if (string.IsNullOrEmpty(tel))
            {
                return tel;
            }

            // On the agreement path (useSetting true), the number is masked only when the hide
            // setting is on, whatever its length. On the receipt path, the setting is ignored and
            // any 11-character value matching the regex is masked.
            if (useSetting)
            {
                if (ObjectsContainer.GetObject<IUserConfigRepository>(false).EqualsValue(UserConfigKeys.Appointment_Hide_Custom_Info, "1"))
                {
                    return HideInfoHelper.HideSensitiveInfo(tel, 3, 4, false);
                }
            }
            else if (tel.Length == 11)
            {
                // Keeps the first three and last four digits, so 13812345678 becomes 138****5678.
                // An 11-character value that is not all digits does not match and stays unchanged.
                tel = Regex.Replace(tel, @"(\d{3})\d{4}(\d{4})", "$1****$2");
            }

            return tel;
        }

        private static string GetTemplateDirectory()
        {
            // A configured DPT template path takes precedence; otherwise a DPT folder under the
            // application base directory is used.
            if (!string.IsNullOrEmpty(PosClientContext.DptPrintTemplatePath))
            {
                return PosClientContext.DptPrintTemplatePath;
            }

            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DPT");
        }

        private static string GetDefaultAgreementTemplate()
        {
            StringBuilder sb = new StringBuilder();
            // Default agreement text. Its #{…} placeholders and [[ ]] markers must match the keys
            // replaced in BuildAgreementContent, or they print literally.
            sb.AppendLine("\n                [[ #{店名}]]\n                宠物寄养协议书\n\n甲方：（委托寄养人）#{会员姓名}\n联系电话：#{电话}\n寄养宠物名字： #{宠物名字}  品种： #{品种} 性别：#{性别}\n乙方：（被委托寄养人）#{店名}\n联系电话：#{乙方电话}\n寄养时间：#{寄养开始时间}至#{寄养结束时间}，共计#{共计几天}天。\n寄养费用：____元/天，共计______元。\n预付款： \n3）特殊要求：#{备注}\n甲乙双方经友好协商，就宠物寄养事宜达成如下协议：\n1.乙方为甲方提供有偿的临时宠物寄养服务，甲方将委托寄养宠物交由乙方临时寄养，\n2.甲方的权利和义务：\n1）甲方委托寄养的宠物应该在乙方处得到合理的饮食，住所及日常养护。\n2）甲方必须保证如实提供宠物真实的身体及心理状况，如有隐瞒或提供不实情况，一切后果由甲方自行承担。\n3.乙方的权利和义务：\n1）乙方应为甲方委托寄养的宠物提供合理的饮食，住所及日常养护。\n2）乙方在签订委托寄养合同前，有权要求甲方提供关于委托寄养宠物包括健康状况、性格、爱好、生活习惯等在内之真实情况，并进行为期一周的隔离观察。\n3）如甲方向乙方提供不真实的宠物身体健康状况或其他不可抗力原因造成甲方损失（包括隐瞒历史性疾病和其他健康因素），乙方不负有责任。\n4.双方约定：\n1）乙方只对甲方寄养宠物在寄养期间的外伤和丢失负责。如因疾病引起的一切问题，乙方应在第一时间通知甲方，由甲方决定具体医治细节，如因情况紧急，甲方授权乙方根据当时具体情况作简单紧急处理，乙方所作简单处理的费用由甲方承担。如因外伤或丢失造成损失的，由乙方按当时市场价格向甲方全价赔偿或赔偿同等宠种的宠物。\n2）甲方需向乙方提供真实、有效的联系方式，以便乙方能及时地联系。如因甲方联系方式改变或无效导致寄养宠物治疗的延误，乙方不负有责任。\n5.双方责任\n1）甲方提供的宠物必须是注射过疫苗的宠物并对宠物的疾病预防及养宠须知需告知乙方。\n2）乙方必须定期对店内寄养设施进行消毒杀菌，并保证寄养宠物每天的活动量，如宠物出现疾病征兆（感冒、肠炎、不进食等），乙方必须进行强制隔离或第一时间告知甲方。乙方有权拒绝为未注射或未定期注射疫苗的宠物提供寄养服务。\n6.关于费用\n寄养开始前，甲方付给乙方预付款，寄养结束后多退少补。寄养到期后，如甲方未能按约定时间带走寄养宠物，则甲方需按乙方店内当日寄养费用付清延期天数相应的寄养费用；如甲方到期后壹个月内（30天）未带走所寄养的宠物，乙方有权单方面解除合同并自行处理未领宠物。若寄养时间及费用发生变动，双方需提前7个工作日内告知对方。\n7.本协议自甲方将委托寄养宠物交至乙方店内寄养之日起生效。如有争议，双方应协商解决，如协商不成，双方均有权提起诉讼。\n8.本协议之未尽事宜，由双方另行约定。\n甲方签字：\n日期：#{结账时间}\n                ");
            sb.AppendLine();
            return sb.ToString();
        }
    }
}

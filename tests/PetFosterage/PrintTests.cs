using System;
using System.IO;
using System.Reflection;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.PetFosterageModule.Printing;
using PosTouch.P;
using Xunit;
using static PeltaLin.Tests.PetFosterage.PetFosterageFixture;

namespace PeltaLin.Tests.PetFosterage
{
    /// <summary>The printed texts (the printer-type window is WPF; the texts it prints are built without it).</summary>
    [Collection("pos client services")]
    public class PrintTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "petfosterage-" + Guid.NewGuid().ToString("N"));
        private readonly AppointmentModel stay = Stay(9, 1001, 101, new DateTime(2030, 5, 1, 12, 0, 0), new DateTime(2030, 5, 3, 12, 0, 0), "张三", 9001, "咪咪");

        private readonly UserConfigRepository UserConfig = (UserConfigRepository)InstanceFactory.Current.GetInstance<IUserConfigRepository>();

        public PrintTests()
        {
            PosClientContext.DptPrintTemplatePath = folder;
            stay.serviceObjectTypeName = "英短";
            stay.serviceObjectSex = "1";
            stay.remarks = "每天梳毛";
            stay.prepayAount = 100m;
        }

        public void Dispose()
        {
            PosClientContext.DptPrintTemplatePath = null;
            UserConfig.Values.Remove(UserConfigKeys.Appointment_Hide_Custom_Info);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static string Build(string method, AppointmentModel appointment)
        {
            return (string)typeof(PetFosteragePrintService).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { appointment });
        }

        [Fact]
        public void TheAgreementIsTheTemplateWithTheStaysDetails()
        {
            // Without a template file the default one is written, then used.
            Assert.Contains("寄养宠物名字： 咪咪  品种： 英短 性别：公", Build("BuildAgreementContent", stay));
            Assert.True(File.Exists(Path.Combine(folder, "PetFosterTemp.dpt")));

            File.WriteAllText(Path.Combine(folder, "PetFosterTemp.dpt"), "[[#{店名}]]|#{电话}|#{寄养开始时间}|#{共计几天}|[%#{备注}%]");
            UserConfig.Values[UserConfigKeys.Appointment_Hide_Custom_Info] = "1";
            Assert.Equal(TicketPrinter.bigFont + "爱宠店" + TicketPrinter.normalFont + "|138****0009|2030年05月01日|3|" + TicketPrinter.blodFont + "每天梳毛" + TicketPrinter.normalFont,
                         Build("BuildAgreementContent", stay));
        }

        [Fact]
        public void TheDepositReceiptListsTheLinesAndTheDeposit()
        {
            var receipt = Build("BuildDepositReceiptContent", stay);

            Assert.Contains("会员手机号：138****0009", receipt);
            Assert.Contains("猫寄养                     60", receipt);
            Assert.Contains("预存金额：" + TicketPrinter.blodFont + "100.00" + TicketPrinter.normalFont, receipt);
        }
    }
}

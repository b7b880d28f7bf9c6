// Stand-in for the POS client (PosTouch): the keys of the settings of this machine.
namespace PeltaLin.Domain.Repositories
{
    public enum SystemSettingKey
    {
        IsCustomerCardReaderDirectRead,
        IsEnableScreenKeyboard,
        /// <summary>The columns the member's purchase history shows, comma-separated.</summary>
        CustomerTicketHistoryColumns,
        /// <summary>Print the appointment slip when an appointment is saved: "1" yes.</summary>
        打印预约单,
        /// <summary>The USB receipt printer chosen in command mode (its device id).</summary>
        UsbPrinterName,
        /// <summary>The USB receipt printer chosen in graphics mode (its device id).</summary>
        UsbPrinterName_New
    }
}

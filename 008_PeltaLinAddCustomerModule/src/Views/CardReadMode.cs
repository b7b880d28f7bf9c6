/*
 * Four card-reading modes; Both's value 3 equals KeyboardRead plus DirectRead.
 */
namespace PeltaLin.AddCustomerModule.Views
{
    public enum CardReadMode
    {
        Normal = 0,
        KeyboardRead = 1,
        DirectRead = 2,
        Both = 3
    }
}

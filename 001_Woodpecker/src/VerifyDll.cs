/*
 * Returns a fixed marker string from a single instance method.
 */
namespace Woodpecker
{
    public class VerifyDll
    {
        public string verifyDllFunc()
        {
            return "verifyDll;";
        }
    }
}

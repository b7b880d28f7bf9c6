// Stand-in for the POS client (PosTouch): its text localisation. The stand-in has one language, so a text is
// returned as it is.
namespace PeltaLin.Domain.Objects
{
    public static class LocalizeExtensions
    {
        public static string Localize(this string text, string scope = "Full", bool isFormat = false, object[] args = null)
        {
            return text;
        }
    }
}

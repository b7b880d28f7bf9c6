// Stand-in for the POS client (PosTouch): its text localisation (plain: the text as given, the client's own language).
namespace PeltaLin
{
    public static class LocalizeExtensions
    {
        public static string Localize(this string text, string type = "Full", bool isFormat = false, object args = null)
        {
            return text;
        }
    }
}

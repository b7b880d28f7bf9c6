// Stand-in for the POS client (PosTouch): its translation lookup. The client shows the text in the chosen
// language; the stand-in has no translations and gives the text back as it is.
namespace PeltaLin
{
    public static class LocalizeExtensions
    {
        public static string Localize(this string text, string category = "Full", bool isFormat = false, object args = null)
        {
            return text;
        }
    }
}

// Stand-in for the POS client (PosTouch): one progress report of a long job (database upgrade, data pull).
namespace PeltaLin.Domain.Objects
{
    public class ProgressStep
    {
        public int Value { get; set; }
        public int Maximum { get; set; }
        public string Message { get; set; }
        public string MessageSource { get; set; }
    }
}

// Stand-in for the POS client (PosTouch): the plain {"status":..., "msg":..., "data":...} body some API paths answer.
namespace PeltaLin.Infrastructure.Net.Http.Platform
{
    public class NewJsonResult
    {
        public string Status { get; set; }

        public string Msg { get; set; }

        public object Data { get; set; }

        public string GetMsg()
        {
            return Msg;
        }
    }
}

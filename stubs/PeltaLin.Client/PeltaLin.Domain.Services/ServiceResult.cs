// Stand-in for the POS client (PosTouch): a service's answer with its data.
namespace PeltaLin.Domain.Services
{
    public class ServiceResult<T>
    {
        public bool success { get; set; }
        public string msg { get; set; }
        public T data { get; set; }
    }
}

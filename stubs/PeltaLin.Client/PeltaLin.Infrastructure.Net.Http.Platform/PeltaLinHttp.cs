// Stand-in for the POS client (PosTouch): its HTTP client for the PeltaLin API. The base address comes from the
// client's settings (appSettings "areaDomain/peltalinapi/", see AreaDomainServices), on this machine.
using System.Linq;
using PeltaLin.Core;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure.Net.Http;

namespace PeltaLin.Infrastructure.Net.Http.Platform
{
    public static class PeltaLinHttp
    {
        public const string PeltaLinApiDomainPath = "/peltalinapi/";

        public static PeltaLinHttpRequest UsePeltaLinApi()
        {
            var domains = InstanceFactory.Current.GetInstance<IAreaDomainServices>()?.DispatchAreaDomains(PeltaLinApiDomainPath);
            return new PeltaLinHttpRequest { BaseAddress = domains?.FirstOrDefault() };
        }
    }
}

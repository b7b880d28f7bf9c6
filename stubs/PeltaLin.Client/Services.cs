// Stand-in for the POS client (PosTouch): the client's domain services.
using System.Collections.Generic;
using System.Configuration;

namespace PeltaLin.Domain.Services
{
    public interface IAreaDomainServices
    {
        /// <summary>The base addresses ("http://host:port/") that serve a path such as "/storeapi/"; null when none is known.</summary>
        List<string> DispatchAreaDomains(string path);
    }
}

namespace PeltaLin.Domain.Services.Implementations
{
    /// <summary>Reads the addresses from the client's settings: appSettings key "areaDomain" + path.</summary>
    public class AreaDomainServices : PeltaLin.Domain.Services.IAreaDomainServices
    {
        public List<string> DispatchAreaDomains(string path)
        {
            var value = ConfigurationManager.AppSettings["areaDomain" + path];
            return string.IsNullOrEmpty(value) ? null : new List<string>(value.Split(';'));
        }
    }
}

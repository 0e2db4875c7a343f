/*
 * Carries client context on each BasicRequest: platform, app guid, app version, region and
 * language, all as strings.
 */
namespace SyriRex.Shared.Request
{
    public class RequestInfo
    {
        public string Platform { get; set; }
        public string AppGuid { get; set; }
        public string AppVersion { get; set; }
        public string Region { get; set; }
        public string Language { get; set; }
    }
}

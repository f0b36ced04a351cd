// Stands in for the CentralManagement (EnterpriseManager web API) client: the RIS client only configures its address.
namespace CentralManagement.Proxy
{
    public static class CentralManagementHttpClientProxy
    {
        public static string BaseUrl { get; private set; }

        public static void Configure(string baseUrl)
        {
            BaseUrl = baseUrl;
        }
    }
}

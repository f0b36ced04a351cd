// Stands in for the RisServices web API client and its models: the RIS client configures its address and
// fills performance-log records.
using System;

namespace RisServices.Proxy
{
    public static class RisServicesHttpClientProxy
    {
        public static string BaseUrl { get; private set; }

        public static void Configure(string baseUrl)
        {
            BaseUrl = baseUrl;
        }
    }
}

namespace RisServices.Models
{
    public class RisPerformanceLog
    {
        public long? RisActionKey { get; set; }
        public string ActionDescription { get; set; }
        public string RisFormName { get; set; }
        public string StatusName { get; set; }
        public string ButtonDescription { get; set; }
        public string WorklistName { get; set; }
        public long? SiteWorklistKey { get; set; }
        public long? WorklistRecordsCount { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public long Duration { get; set; }
        public long PerformedByPersonKey { get; set; }
    }
}

/*
 * Holds the service address, check interval and tester flag for the checker; the defaults are a
 * fixed service URL and a 15-minute interval.
 */
using System;

namespace C2SoftUpdateClientLib
{
    public class CUpdateCheckerParams
    {
        public CUpdateCheckerParams()
        {
            UpdateServiceURL = "http://download.example/C2SalesTrackingWebService/SoftwareUpdateService.asmx";
            Interval = new TimeSpan( 0, 15, 0 );
            IsTester = false;
        }
        public string UpdateServiceURL { get; set; }
        public TimeSpan Interval { get; set; }
        public bool IsTester { get; set; }
    }
}

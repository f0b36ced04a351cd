using System.Net;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using Velneto.RISr2.velvoNor.Configuration;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
	public class MgmtRptServerFile : RemoteReportSource
	{
		public string ReportPath;

		public MgmtRptServerFile(ServerFileReport report, ICredentials credentials)
			: base(report, false)
		{
			// create our own version of this constructor because the 
			// base one ALWAYS creates its own ReportService object with
			// default setup options.
			// we need our own timeout.
			// we also want to use our own file path instead of the default filepath
			// when opening a report.

			ReportPath = report.ReportPath;
			// Set after the base constructor runs, so these replace whatever it configured on the
			// proxy.
			m_proxy.Credentials = credentials;
			m_proxy.Timeout = (int)ReportServiceTimeout.getInstance().ReportServiceTimeoutValue; 
		}
	}
}

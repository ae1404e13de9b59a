/*
 * Reconciliation report reply. When built from an error, ReportText stays null, so check
 * ErrorOccurred before reading it.
 */
namespace Mivolin.Integ.Domain.RequestManagers.Responses
{
    public class ReconciliationReportResponse : Response
    {
        private readonly string _reportText;

        public ReconciliationReportResponse(string reportText)
        {
            _reportText = reportText;
        }

        public ReconciliationReportResponse(Error error) : base(error)
        {
        }

        public string ReportText
        {
            get { return _reportText; }
        }
    }
}

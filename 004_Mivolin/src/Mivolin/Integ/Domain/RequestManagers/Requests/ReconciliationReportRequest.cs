/*
 * Describes a reconciliation report request for one date. It is built through the nested Builder,
 * because the constructor is private. GetRequestPath picks between two URL shapes by report type:
 * Claims and Payments go under healthpoint/reports, and every other type goes to
 * reconciliationReports with the date, the file format and the type. The builder fills a single
 * request object, and Build returns it after checking that the date and format are set.
 */
using Mivolin.Common.Settings;
using System;

namespace Mivolin.Integ.Domain.RequestManagers.Requests
{
    public class ReconciliationReportRequest : Request
    {
        #region Private Vars
        private string _yyyyMMdd;
        private ReconciliationReportName _reportType;
        private string _format;
        #endregion
        #region Constructor
        // A blank constructor - use the builder instead
        private ReconciliationReportRequest()
        {
        }
        #endregion
        #region Methods
        public string GetRequestPath()
        {
            if (ReconciliationReportName.Claims.Equals(ReportType) ||
                ReconciliationReportName.Payments.Equals(ReportType))
            {
                // For example, type Payments with date D gives healthpoint/reports/payments/D?,
                // with the enum name lowercased and the format ignored.
                return String.Format("healthpoint/reports/{0}/{1}?", ReportType.ToString().ToLower(), yyyyMMdd);
            }
            // For example, type T, date D and format csv give
            // reconciliationReports/D.csv?reportType=t.
            return String.Format("reconciliationReports/{0}.{1}?reportType={2}", yyyyMMdd, Format, ReportType.ToString().ToLower());
        }
        #endregion
        #region Properties
        public ReconciliationReportName ReportType
        {
            get { return _reportType; }
            set { _reportType = value; }
        }
        /// <summary>
        /// The date is a plain string and goes into the path without being parsed or checked.
        /// </summary>
        public string yyyyMMdd
        {
            get { return _yyyyMMdd; }
            set { _yyyyMMdd = value; }
        }
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }
        public MidTid MidTid
        {
            // Builds a new MidTid on each read, so changing the returned object does not change
            // this request's IDs.
            get { return new MidTid(_merchantID, _terminalID); }
            set
            {
                _merchantID = value.Mid;
                _terminalID = value.Tid;
            }
        }
        #endregion
        #region Builder
        public class Builder
        {
            #region Methods

            public Builder SetReportType(ReconciliationReportName reportType)
            {
                _reconciliationReportRequest.ReportType = reportType;
                return this;
            }
            public Builder SetDate(string yyyyMMdd)
            {
                _reconciliationReportRequest.yyyyMMdd = yyyyMMdd;
                return this;
            }
            public Builder SetFormat(string format)
            {
                _reconciliationReportRequest.Format = format;
                return this;
            }
            public Builder SetMidTid(MidTid midTid)
            {
                _reconciliationReportRequest.MidTid = midTid;
                return this;
            }

            /// <summary>
            /// Returns the builder's single request instance, so later setter calls on the same
            /// builder change it.
            /// </summary>
            public ReconciliationReportRequest Build()
            {
                Validate();
                return _reconciliationReportRequest;
            }

            protected virtual void Validate()
            {
                var reportType = _reconciliationReportRequest.ReportType;
                // The report type and MidTid are not checked: an unset type is the enum's default
                // value and still produces a path.
                if (_reconciliationReportRequest.yyyyMMdd == null
                        || _reconciliationReportRequest.Format == null)
                    throw new ArgumentException("Object ReconciliationReportRequest was not instantiated correctly.");
            }

            #endregion
            #region Construction

            /// <summary>
            /// Created together with the builder, which as a nested class can call the private
            /// constructor.
            /// </summary>
            private readonly ReconciliationReportRequest _reconciliationReportRequest = new ReconciliationReportRequest();

            #endregion
        }
        #endregion
    }
}

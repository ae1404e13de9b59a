using System.Runtime.InteropServices;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Presenters;

namespace Mivolin.Integ
{
    /// <summary>
    /// Terminal adapter settlement, representing an experience for submitting a manual settlement to a terminal,
    /// waiting for the response and the processing it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("08270BF4-E4E1-4BB1-8DF4-62DA25C70AB2")]
    public class TerminalAdapterSettlement : ITerminalAdapterSettlement
    {
        /// <summary>
        /// Resolved once in the constructor and reused for every settlement.
        /// </summary>
        private ISettlementPresenter _presenter;
        private IAPILog _logger;

        /// <summary>
        /// Terminal Adapter Settlement constructor
        /// </summary>
        public TerminalAdapterSettlement()
        {
            InitialisePresenter();
        }

        /// <summary>
        /// Manually settles this instance.
        /// </summary>
        /// <returns>The settle.</returns>
        public ISettlementResult ManuallySettle()
        {
            // Empty strings, not null, stand for no explicit merchant and terminal.
            return ManuallySettleMidTid(string.Empty, string.Empty);
        }

        /// <summary>
        /// Manually settles with Mid Tid.
        /// </summary>
        /// <returns>The settle.</returns>
        /// <param name="merchantID">Merchant ID.</param>
        /// <param name="terminalID">Terminal ID.</param>
        public ISettlementResult ManuallySettleMidTid(string merchantID, string terminalID)
        {
            var request = new Request(merchantID, terminalID);
            // Logged before the presenter call, so the request is recorded even if settlement
            // throws.
            Logger.LogSettlementRequest(request);
            var result = _presenter.ManuallySettle(request);
            Logger.LogSettlementResponse(result);
            return result;
        }

        private IAPILog Logger
        {
            get { return _logger ?? (_logger = new APILogger()); }
        }

        private void InitialisePresenter()
        {
            // Rebuilds the container, then resolves the presenter with this adapter passed in.
            IoC.Initialise(new ContainerBuilder().Build());
            _presenter = IoC.ResolvePresenter<SettlementPresenter>(this);
        }
    }
}

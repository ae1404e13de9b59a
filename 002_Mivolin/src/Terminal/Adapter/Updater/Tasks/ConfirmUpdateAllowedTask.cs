/*
 * Decides whether an update run goes on. It downloads the allow-list document from the location
 * stored in the registry, reads its include and exclude entries, and asks the selective-update
 * helper whether the configured merchant and terminal pass. A pass returns Success, a refusal
 * returns Stop, and any exception on the way becomes an Error result that carries the exception's
 * message.
 */
using System;
using Mivolin.Common.Network;
using Mivolin.Common.Settings;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Terminal.Adapter.Install.Framework;
using Mivolin.Terminal.Adapter.Updater.Utilities;

namespace Mivolin.Terminal.Adapter.Updater.Tasks
{
    /// <summary>
    /// Confirms that this merchant and terminal may take the update, from the allow-list XML whose
    /// location the registry gives: &lt;include&gt; and &lt;exclude&gt; lists of &lt;pos mid="" tid=""/&gt;,
    /// where "*" stands for any.
    /// </summary>
    public class ConfirmUpdateAllowedTask : Task
    {
        private readonly IFileDownloader _fileDownloader;
        private readonly ISelectiveUpdate _selectiveUpdate;
        private readonly IMivolinConfigurationProvider _config;
        private readonly IRegistryEditor _registryEditor;

        public ConfirmUpdateAllowedTask(IFileDownloader fileDownloader, ISelectiveUpdate selectiveUpdate, IMivolinConfigurationProvider config, IRegistryEditor registryEditor)
        {
            _fileDownloader = fileDownloader;
            _selectiveUpdate = selectiveUpdate;
            _config = config;
            _registryEditor = registryEditor;
        }

        public override TaskResult Execute()
        {
            try
            {
                var allowed = _fileDownloader.DownloadXMLDocument(_registryEditor.GetRegistryValue(RegistryKeys.UPDATE_ALLOWED_XML_LOCATION));
                // Both lists come from the same document; these XPath queries match pos elements
                // that are direct children of an include or exclude element at any depth.
                var include = _selectiveUpdate.ConvertXMLToPosDetailList(allowed, "//include/pos");
                var exclude = _selectiveUpdate.ConvertXMLToPosDetailList(allowed, "//exclude/pos");

                if (_selectiveUpdate.UpdateSelected(_config.MerchantID, _config.TerminalID, include, exclude))
                {
                    Log("MID: '{0}', TID: '{1}' may update", _config.MerchantID, _config.TerminalID);
                    return Success();
                }
                // The refusal is logged here because the base class's Stop, unlike Error and
                // Warning, writes nothing to the log.
                Log("MID: '{0}', TID: '{1}' may not update yet", _config.MerchantID, _config.TerminalID);
                return Stop("The update is not available for this merchant and terminal yet.");
            }
            catch (Exception e)
            {
                // Catching every exception turns a registry, download or parse failure into an
                // Error result, with the full exception logged, so nothing escapes Execute.
                return HandleTaskException("An error occurred while checking whether the update is allowed.", e);
            }
        }
    }
}

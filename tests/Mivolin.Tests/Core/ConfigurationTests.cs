/*
 * Checks that the configuration provider writes settings a fresh provider can read back, that
 * machine pairing lands in the shared config.xml, that an empty terminal id makes the full server
 * URL throw, and that the container resolves the presenters and the provider. Each test instance
 * first calls StandIn.Configure, so every test starts from the same saved settings, whatever the
 * previous test changed.
 */
using System;
using System.IO;
using Mivolin.Integ;
using Mivolin.Integ.Domain.Utilities;
using Mivolin.Integ.Presenters;
using Mivolin.Common.Utility;
using Mivolin.Tests.Support;
using Xunit;

namespace Mivolin.Tests.Core
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so no other class in this collection
    /// touches the shared registry and config file while these tests do.
    /// </summary>
    [Collection(SavedSettings.Collection)]
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            StandIn.Configure();
        }

        [Fact]
        public void RegistrySettingsAreReadBack()
        {
            var config = new ConfigProviderImpl();
            config.IntegrationServerBaseURL = "https://integrationsimulator.test.mivolin.com";
            config.LastTransactionID = "T-1";
            config.LastTransactionAmount = "1250";
            config.LastTransactionError = "Refused";

            // A second provider is built so the values come from storage, not from fields of the
            // first. The base URL read back is expected to be StandIn's, not the one assigned
            // above. The full URL joins that base with "terminals/", the merchant id, "/", the
            // terminal id and "/".
            var reread = new ConfigProviderImpl();
            Assert.Equal(StandIn.IntegrationServer, reread.IntegrationServerBaseURL);
            Assert.Equal(StandIn.IntegrationServer + "terminals/" + StandIn.Mid + "/" + StandIn.Tid + "/", reread.FullMivolinIntegrationServerUrl);
            Assert.Equal(StandIn.Key(StandIn.Mid), reread.TerminalKey);
            Assert.Equal("T-1", reread.LastTransactionID);
            Assert.Equal("1250", reread.LastTransactionAmount);
            Assert.Equal("Refused", reread.LastTransactionError);
        }

        [Fact]
        public void MachinePairingIsKeptInConfigXml()
        {
            var config = new ConfigProviderImpl();
            try
            {
                config.PairingMode = "MachineBased";
                config.DefaultTerminalID = "777";
                config.AfterpayEnabled = true;

                var reread = new ConfigProviderImpl();
                Assert.Equal("MachineBased", reread.PairingMode);
                Assert.Equal("777", reread.TerminalID);
                Assert.True(reread.AfterpayEnabled);
                var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Mivolin", "config.xml");
                Assert.Contains("<tid>777</tid>", File.ReadAllText(file));
            }
            finally
            {
                // Restoring user pairing before Configure brings back StandIn's terminal id, which
                // the assertion after the finally block checks.
                config.PairingMode = "UserBased";
                config.AfterpayEnabled = false;
                StandIn.Configure();
            }
            Assert.Equal(StandIn.Tid, new ConfigProviderImpl().TerminalID);
        }

        [Fact]
        public void UnsetIdsRefuseTheServerUrl()
        {
            new RegistryEditor().SetRegistryValue(@"HKEY_CURRENT_USER\Software\Mivolin\Terminal.ID", "");

            Assert.Throws<Mivolin.Integ.Domain.MivolinConfigurationNotSetException>(() => new ConfigProviderImpl().FullMivolinIntegrationServerUrl);
        }

        [Fact]
        public void ContainerResolvesThePresenters()
        {
            var view = new TerminalAdapterHeadless();

            Assert.NotNull(IoC.ResolvePresenter<MainPresenter>(view));
            Assert.NotNull(IoC.Resolve<ReportingPresenter>());
            Assert.NotNull(IoC.Resolve<SettlementPresenter>());
            Assert.NotNull(IoC.Resolve<CompletionPresenter>());
            Assert.IsType<ConfigProviderImpl>(IoC.Resolve<IMivolinConfigurationProvider>());
        }
    }
}

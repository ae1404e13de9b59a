using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mivolin.Common.Utility;
using Mivolin.Integ.Domain;
using Mivolin.Integ.Domain.RequestManagers;
using Mivolin.Integ.Domain.RequestManagers.Requests;
using Mivolin.Integ.Domain.RequestManagers.Responses;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mivolin.Tests.Support
{
    /// <summary>
    /// Points the adapter at the stand-in servers (stubs/StandIn, started by stubs/with-standins)
    /// through the same registry values a first run needs, and pairs it with a stand-in terminal.
    /// </summary>
    public static class StandIn
    {
        public const string Mid = "12345678";
        public const string Tid = "100";
        public const string IntegrationServer = "https://integrationsimulator.test.mivolin.com/";
        private const string Machine = @"HKEY_LOCAL_MACHINE\Software\Mivolin\";
        private const string User = @"HKEY_CURRENT_USER\Software\Mivolin\";

        public static readonly string LogFolder = Path.Combine(Path.GetTempPath(), "mivolin-tests");

        public static void Configure()
        {
            Configure(Tid);
        }

        /// <summary>
        /// The stand-in's key for a merchant's terminals is the first 16 hex digits of SHA-1 of the MID.
        /// </summary>
        public static void Configure(string tid)
        {
            PosThread.Start();
            Directory.CreateDirectory(LogFolder);
            var registry = new RegistryEditor();
            registry.SetRegistryValue(Machine + "Log.File", Path.Combine(LogFolder, "TTALog.txt"));
            registry.SetRegistryValue(Machine + "Log.Url", IntegrationServer + "logs");
            registry.SetRegistryValue(Machine + "Mivolin.IntegrationServer.Url", IntegrationServer);
            registry.SetRegistryValue(Machine + "Mivolin.AfterpayGateway.Url", "https://afterpaysimulator.test.mivolin.com/");
            registry.SetRegistryValue(User + "Pos.MerchantID", Mid);
            registry.SetRegistryValue(User + "Terminal.ID", tid);
            registry.SetRegistryValue(User + "Terminal.Key", Key(Mid));
        }

        /// <summary>
        /// Starts a transaction and polls it until it completes, as the transaction window's
        /// presenter does, through the container's request managers.
        /// </summary>
        public static Transaction RunToCompletion(TransactionRequest request)
        {
            var response = IoC.Resolve<IStartTransactionRequestManager>().ProcessRequest(request);
            var transaction = ((TransactionResponse)response).Transaction;
            while (!transaction.Completed)
                transaction = ((TransactionResponse)IoC.Resolve<IUpdateRequestManager>().ProcessRequest(new Request(request.Transaction))).Transaction;
            return transaction;
        }

        public static string Key(string mid)
        {
            using (var sha1 = SHA1.Create())
            {
                var hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(mid));
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 16);
            }
        }
    }
}

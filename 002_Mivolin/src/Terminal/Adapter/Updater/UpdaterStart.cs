/*
 * Entry point: it initialises IoC with the Windsor container before creating UpdateRunner, since
 * RunUpdate resolves its tasks through IoC.
 */
using System;

using Mivolin.Common.Utility;
using Mivolin.Terminal.Adapter.Updater;
using Mivolin.Terminal.Adapter.Updater.Utilities;

namespace Mivolin.Terminal.Adapter.Updater
{
    public static class UpdaterStart
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            IoC.Initialise(ContainerBuilder.Build());

            var updateRunner = new UpdateRunner();
            updateRunner.RunUpdate();
        }
    }
}

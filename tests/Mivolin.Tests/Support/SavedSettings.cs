/*
 * Keeps the programs' registry keys and files as they were before the tests ran. The field
 * initializers take a snapshot when xUnit builds the shared collection fixture, once, before the
 * first test of the collection runs. Dispose runs after that collection's last test and writes
 * every saved key and file back. Registry keys are copied recursively with their value kinds, and
 * files are saved as bytes, with null marking a file that did not exist. For the uploads folder
 * only the list of file names is kept, and any file not on that list is deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Mivolin.Tests.Support
{
    /// <summary>
    /// What the tests change of the settings and files that the programs read: the Mivolin keys of
    /// HKLM and HKCU, the Run key of the folder-watcher interface, the machine-wide config.xml and
    /// the stand-in's files. Saved before the first test and put back after the last, so that the
    /// programs started afterwards find them as before.
    /// </summary>
    public sealed class SavedSettings : IDisposable
    {
        /// <summary>
        /// Test classes marked with this collection name share the single fixture instance, so the
        /// snapshot spans all of them.
        /// </summary>
        public const string Collection = "The programs' settings";

        /// <summary>
        /// Paths are relative to a hive; Dispose restores each one under both HKLM and HKCU.
        /// </summary>
        private static readonly string[] Keys = { @"Software\Mivolin", @"Software\Microsoft\Windows\CurrentVersion\Run" };
        /// <summary>
        /// If STANDIN_FILES is unset, Path.Combine with "" yields a path relative to the working
        /// directory.
        /// </summary>
        private static readonly string Updates = Path.Combine(Environment.GetEnvironmentVariable("STANDIN_FILES") ?? "", "MivolinTerminalAdapter", "Current");
        private static readonly string Uploads = Environment.GetEnvironmentVariable("STANDIN_UPLOADS") ?? "";
        /// <summary>
        /// Entries line up by index with _files. An unset STANDIN_INSTALLS gives "", which Dispose
        /// skips.
        /// </summary>
        private static readonly string[] Files =
        {
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Mivolin", "config.xml"),
            Environment.GetEnvironmentVariable("STANDIN_INSTALLS") ?? "",
            Path.Combine(Updates, "version.txt"), Path.Combine(Updates, "allowed.xml"), Path.Combine(Updates, "Installer(MivolinTerminalAdapter).msi")
        };

        /// <summary>
        /// Field initializers run in the constructor, so the saved state is the state before any
        /// test in the collection.
        /// </summary>
        private readonly SavedKey[] _machine = Keys.Select(key => SavedKey.Read(Registry.LocalMachine, key)).ToArray();
        private readonly SavedKey[] _user = Keys.Select(key => SavedKey.Read(Registry.CurrentUser, key)).ToArray();
        private readonly byte[][] _files = Files.Select(file => File.Exists(file) ? File.ReadAllBytes(file) : null).ToArray();
        /// <summary>
        /// GetFiles returns full paths, so Except later compares names in the same form.
        /// </summary>
        private readonly string[] _uploads = Directory.Exists(Uploads) ? Directory.GetFiles(Uploads) : new string[0];

        public void Dispose()
        {
            for (var i = 0; i < Keys.Length; i++)
            {
                SavedKey.Write(Registry.LocalMachine, Keys[i], _machine[i]);
                SavedKey.Write(Registry.CurrentUser, Keys[i], _user[i]);
            }
            // Files are written back when they existed and deleted otherwise. The "" entry is
            // skipped because File.Delete throws on an empty path.
            for (var i = 0; i < Files.Length; i++)
                if (_files[i] != null) File.WriteAllBytes(Files[i], _files[i]);
                else if (Files[i] != "") File.Delete(Files[i]);
            // Only uploads added since the snapshot are removed.
            if (Directory.Exists(Uploads))
                foreach (var upload in Directory.GetFiles(Uploads).Except(_uploads))
                    File.Delete(upload);
        }

        /// <summary>
        /// A key's values, with their kinds, and its subkeys.
        /// </summary>
        private class SavedKey
        {
            /// <summary>
            /// The three dictionaries are keyed by value or subkey name, and _kinds runs parallel
            /// to _values.
            /// </summary>
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
            private readonly Dictionary<string, RegistryValueKind> _kinds = new Dictionary<string, RegistryValueKind>();
            private readonly Dictionary<string, SavedKey> _subKeys = new Dictionary<string, SavedKey>();

            public static SavedKey Read(RegistryKey parent, string name)
            {
                using (var key = parent.OpenSubKey(name))
                {
                    // A missing key is saved as null, and Write then leaves it deleted.
                    if (key == null) return null;
                    var saved = new SavedKey();
                    foreach (var value in key.GetValueNames())
                    {
                        // Expandable strings stay unexpanded, so they are written back with their
                        // variables intact.
                        saved._values[value] = key.GetValue(value, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                        saved._kinds[value] = key.GetValueKind(value);
                    }
                    foreach (var subKey in key.GetSubKeyNames())
                        saved._subKeys[subKey] = Read(key, subKey);
                    return saved;
                }
            }

            public static void Write(RegistryKey parent, string name, SavedKey saved)
            {
                // Deleting the whole tree first also removes values and subkeys that the tests
                // added. Passing false stops the call throwing when the key is absent.
                parent.DeleteSubKeyTree(name, false);
                if (saved == null) return;
                using (var key = parent.CreateSubKey(name))
                {
                    foreach (var value in saved._values)
                        key.SetValue(value.Key, value.Value, saved._kinds[value.Key]);
                    foreach (var subKey in saved._subKeys)
                        Write(key, subKey.Key, subKey.Value);
                    // Commits the key so that programs started later read the restored values.
                    key.Flush();
                }
            }
        }
    }

    /// <summary>
    /// Binds the collection name to the SavedSettings fixture type.
    /// </summary>
    [CollectionDefinition(SavedSettings.Collection)]
    public class SavedSettingsCollection : ICollectionFixture<SavedSettings>
    {
    }
}

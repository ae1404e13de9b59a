/*
 * Wraps registry reads and writes for the adapter, mostly by delegating to a RegistryEditor it
 * creates itself. It turns comma-separated settings into lowercased lists and reads true/false
 * switches. It stores amounts as strings that are read back as rounded whole numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mivolin.Common.Utility;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace Mivolin.Terminal.Adapter.RMS.Interface.Utility
{
    public class RegistryHelper : IRegistryHelper
    {
        public IRegistryEditor RegistryEditor;

        #region Constructors

        public RegistryHelper()
        {
            RegistryEditor = new RegistryEditor();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// The whole value is lowercased before splitting and each entry is trimmed, so "Mivolin,
        /// Visa" gives mivolin and visa. Empty entries are kept, so an empty value yields one empty
        /// string.
        /// </summary>
        public IList<string> ConvertStringHiveToList(string key, string defaultValue)
        {
            var list = new List<string>();
            string[] tendersArr;
            string value = RegistryEditor.GetRegistryValueOrDefault(key, defaultValue).ToLower();
            tendersArr = value.Split(',');

            foreach (string item in tendersArr)
            {
                list.Add(item.Trim());
            }

            return list;
        }

        /// <summary>
        /// Only the text true, in any case, counts as on; values such as yes or 1 are off.
        /// </summary>
        public bool IsRegistryLocationTurnedOn(string key, string defaultValue)
        {
            string registryValue = RegistryEditor.GetRegistryValueOrDefault(key, defaultValue);
            return registryValue.ToLower() == "true";
        }

        public double GetIntegerAmount(string key, string keyName, int defaultValue)
        {
            int value = defaultValue;

            // Any failure, such as a missing or non-numeric value, leaves the default. Math.Round
            // rounds halves to even, so a stored 20.5 reads back as 20 and 12.6 as 13.
            try
            {
                value = Convert.ToInt32(Math.Round(Conversions.ToDouble(RegistryEditor.GetRegistryValue(key, keyName, Conversions.ToString(defaultValue)))));
            }
            catch (Exception)
            {
            }

            return value;
        }

        public double GetIntegerAmount(string key, int defaultValue)
        {
            return GetIntegerAmount(key, string.Empty, defaultValue);
        }

        /// <summary>
        /// Written as the amount's string form without rounding, so a fractional cashout is stored
        /// as entered.
        /// </summary>
        public void SetIntegerAmount(string key, string keyName, double amount)
        {
            RegistryEditor.SetRegistryValue(key, keyName, Conversions.ToString(amount));
        }

        public void SetIntegerAmount(string key, double amount)
        {
            RegistryEditor.SetRegistryValue(key, Conversions.ToString(amount));
        }

        public void SetRegistryValue(string key, string keyName, string val)
        {
            RegistryEditor.SetRegistryValue(key, keyName, val);
        }

        /// <summary>
        /// Reads through Registry.GetValue directly rather than the editor. It returns the default
        /// when the value name is missing and null when the key itself does not exist.
        /// </summary>
        public object GetRegistryValue(string key, string keyName, string defaultValue)
        {
            return Registry.GetValue(key, keyName, defaultValue);
        }
        #endregion Public Methods
    }
}

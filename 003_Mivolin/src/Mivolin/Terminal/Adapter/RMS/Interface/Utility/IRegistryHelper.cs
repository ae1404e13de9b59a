using System.Collections.Generic;

namespace Mivolin.Terminal.Adapter.RMS.Interface.Utility
{
    /// <summary>
    /// IRegistryHelper
    /// </summary>
    public interface IRegistryHelper
    {
        /// <summary>
        /// ConvertStringHiveToList
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="defaultValue">Default Value</param>
        /// <returns>Returns a list of strings from the registry.</returns>
        IList<string> ConvertStringHiveToList(string key, string defaultValue);

        /// <summary>
        /// IsRegistryLocationTurnedOn
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="defaultValue">Default Value</param>
        /// <returns>Returns if the registry location is turned on.</returns>
        bool IsRegistryLocationTurnedOn(string key, string defaultValue);

        /// <summary>
        /// GetIntegerAmount
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="defaultValue">Default Value</param>
        /// <returns>Returns an amount from the registry.</returns>
        double GetIntegerAmount(string key, string keyName, int defaultValue);

        /// <summary>
        /// GetIntegerAmount
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="defaultValue">Default Value</param>
        /// <returns>Returns an amount from the registry .</returns>
        double GetIntegerAmount(string key, int defaultValue);

        /// <summary>
        /// SetIntegerAmount
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="amount">Amount</param>
        void SetIntegerAmount(string key, string keyName, double amount);

        /// <summary>
        /// SetIntegerAmount
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="amount">Amount</param>
        void SetIntegerAmount(string key, double amount);

        /// <summary>
        /// SetRegistryValue
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="val">Value</param>
        void SetRegistryValue(string key, string keyName, string val);

        /// <summary>
        /// GetRegistryValue
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="keyName">Key Name</param>
        /// <param name="defaultValue">Default Value</param>
        /// <returns>Returns a value from the registry.</returns>
        object GetRegistryValue(string key, string keyName, string defaultValue);
    }
}

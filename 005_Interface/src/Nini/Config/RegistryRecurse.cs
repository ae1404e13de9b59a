namespace Nini.Config
{
    /// <summary>
    /// Specifies how deep registry recursion goes.
    /// </summary>
    public enum RegistryRecurse
    {
        /// <summary>
        /// No registry recursion.
        /// </summary>
        None = 0,
        /// <summary>
        /// No sub-key recursion.  Incompatible with Namespacing.
        /// Configuration sections correspond to the immediate
        /// sub-keys of the base registry key.
        /// </summary>
        Flattened = 1,
        /// <summary>
        /// Recursion using registry key path conventions.
        /// Incompatible with Flattened.  Configuration sections
        /// correspond to the base key and recursion results in
        /// sections named /Software/Nini for HKEY_CURRENT_USER/Software/Nini.
        /// </summary>
        Namespacing = 2
    }
}

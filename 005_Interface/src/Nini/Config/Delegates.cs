namespace Nini.Config
{
    /// <summary>
    /// Represents the method that will handle the
    /// event raised when a configurable item changes.
    /// </summary>
    public delegate void ConfigEventHandler(
        object sender, ConfigEventArgs e);

    /// <summary>
    /// Represents the method that will handle the
    /// event raised when a configurable key changes.
    /// </summary>
    public delegate void ConfigKeyEventHandler(
        object sender, ConfigKeyEventArgs e);
}

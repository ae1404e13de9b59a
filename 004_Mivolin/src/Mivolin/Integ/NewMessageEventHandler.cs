namespace Mivolin.Integ
{
    /// <summary>
    /// Event handler delegate that receives a message string.
    /// </summary>
    public delegate void NewMessageEventHandler(string message);
}

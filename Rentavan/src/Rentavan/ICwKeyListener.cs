namespace Rentavan
{
    /// <summary>
    /// Gets the unit's CW messages, type byte first, on the Gateway's threads.
    /// </summary>
    interface ICwKeyListener
    {
        void OnCwKeyMessage(byte[] message);
    }
}

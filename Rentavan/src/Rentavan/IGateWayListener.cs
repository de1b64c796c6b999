namespace Rentavan
{
    /// <summary>
    /// Told by the Gateway of each COM slot's traffic, errors and closing; called on the
    /// Gateway's threads.
    /// </summary>
    interface IGateWayListener
    {
        void OnComportTraffic(ComPort.Com com);

        void OnComportError(ComPort.Com com);

        void OnComportClosed(ComPort.Com com);
    }
}

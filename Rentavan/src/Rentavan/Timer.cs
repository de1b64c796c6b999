/*
 * Declares a timer's minimum and maximum period pair and its one-shot or periodic mode.
 */
namespace Rentavan
{
    public struct TimerCaps
    {
        public int periodMin;
        public int periodMax;
    }

    public enum TimerMode
    {
        OneShot,
        Periodic,
    }
}

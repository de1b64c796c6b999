using System;

namespace Rentavan
{
    /// <summary>
    /// The unit's state as a bitset, handed to the keyer and audio callbacks.
    /// </summary>
    [Flags]
    public enum STATUS_CODES
    {
    }
}

/*
 * Defines a serializable Exception subclass whose four constructors each pass their arguments to
 * the matching Exception constructor; it adds no members.
 */
using System;
using System.Runtime.Serialization;

namespace Rentavan {
    [Serializable]
    public class TimerStartException : Exception {
        public TimerStartException() {
        }


        public TimerStartException(string message) : base(message) {
        }

        public TimerStartException(string s, Exception e) : base(s, e) {
        }

        protected TimerStartException(SerializationInfo info, StreamingContext context) :
            base(info, context) {
        }
    }
}

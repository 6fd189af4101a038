/*
 * Defines a security exception that may carry a ReasonType telling which sign-in or token failure
 * happened.
 */
using System;

namespace Alteza.Mobile.Infrastructure.Exceptions
{
    /// <summary>
    /// A sign-in or token failure; Reason tells which one.
    /// </summary>
    public class SecurityException : Exception
    {
        public enum ReasonType
        {
            InvalidUserCredentials,
            SessionExpired,
            ExpireToken,
            UserNotExist
        }

        /// <summary>
        /// Stays null when the message-only constructor is used, so callers must check HasValue
        /// before switching on it.
        /// </summary>
        public ReasonType? Reason { get; }

        public SecurityException(string message) : base(message)
        {
        }

        public SecurityException(ReasonType reason, string message) : base(message)
        {
            Reason = reason;
        }
    }
}

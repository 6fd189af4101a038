using System;

namespace Alteza.Mobile.Infrastructure.Exceptions
{
    /// <summary>
    /// A repository call that failed on the service side.
    /// </summary>
    public class InfrastructureException : Exception
    {
        public InfrastructureException(string message) : base(message)
        {
        }

        public InfrastructureException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

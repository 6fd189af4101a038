using System;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Facade
{
    /// <summary>
    /// Asks a vehicle for its position and reports the answer.
    /// </summary>
    public interface IInterrogateFacade
    {
        /// <summary>
        /// Raised when the interrogation is sent, with the pending command; cancelling its token
        /// means that the answer came through the real-time feed.
        /// </summary>
        event EventHandler<CommandSource> OnReceiveCommand;
        event EventHandler<SendCommandDto> OnResponseInterrogation;

        void SendInterrogate(SecurityModel security, EventModel vehicle, bool gprs, SourceAction source);
    }
}

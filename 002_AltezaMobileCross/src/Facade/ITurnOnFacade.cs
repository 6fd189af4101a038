using System;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Facade
{
    /// <summary>
    /// Turns a vehicle on and reports whether the unit carried it out.
    /// </summary>
    public interface ITurnOnFacade
    {
        event EventHandler<SendCommandDto> OnResponseTurnOn;

        Task SendTurnOn(SecurityModel security, EventModel vehicle);
    }
}

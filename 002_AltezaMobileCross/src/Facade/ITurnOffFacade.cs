using System;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Facade
{
    /// <summary>
    /// Turns a vehicle off and reports whether the unit carried it out.
    /// </summary>
    public interface ITurnOffFacade
    {
        event EventHandler<SendCommandDto> OnResponseTurnOff;

        Task SendTurnOff(SecurityModel security, EventModel vehicle, bool gprs);
    }
}

using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.Login;
using System;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.ShowMessage
{
    public class ShowMessageRepository : IShowMessageRepository
    {
        private readonly string urlApiInvoice;

        public ShowMessageRepository(ISettings settings)
        {
            urlApiInvoice = HttpService.UrlServiceFormatter(settings.Services.Invoice);
        }

        /// <summary>
        /// security is not used; the call sends no credentials.
        /// </summary>
        public Task<ShowMessageModel> GetShowMessage(string type, SecurityModel security)
        {
            ShowMessageModel result = null;
            // A short timeout so a slow billing service does not hold up the caller long.
            TimeSpan timeout = TimeSpan.FromSeconds(5);

            var response = HttpService.Get<ShowMessageResponse>($"{urlApiInvoice}/Invoice/GetShowMessageSuspension?type={type}", timeout).Result;
            if (response.IsException)
            {
                throw response.Exception;
            }

            if (response.Data != null)
            {
                result = ShowMessageMap.ConvertResponseToEntity(response.Data);
            }

            // Null when the service returns no body; callers must handle a missing message.
            return Task.FromResult(result);
        }
    }
}

using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Invoice;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    public static class ShowMessageMap
    {
        public static ShowMessageModel ConvertResponseToEntity(ShowMessageResponse showMessageResponse)
        {
            return new ShowMessageModel
            {
                Type = showMessageResponse.Type,
                IsVisible = showMessageResponse.IsVisible
            };
        }
    }
}

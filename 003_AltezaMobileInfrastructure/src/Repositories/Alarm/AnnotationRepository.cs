using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Mappers;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Configuration;
using System;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Alarm
{
	public class AnnotationRepository : IAnnotationRepository
	{
		private readonly string urlAlarm;

		public AnnotationRepository(ISettings settings)
		{
			urlAlarm = HttpService.UrlServiceFormatter(settings.Services.Alarm);
		}

		/// <summary>
		/// Blocks the calling thread on the HTTP call via .Result, so the returned task is already
		/// completed when handed back.
		/// </summary>
		public Task<AnnotationModel> Get(string alarmId)
		{
			var response = HttpService.Get<AnnotationResponse>(urlAlarm + "/Alarm/getannotation/" + alarmId)
				.Result;

			// A failed call surfaces as the stored exception; the mapper only runs on a reply that
			// did not fail.
			if (response.IsException)
				throw response.Exception;

			var responseBody = AnnotationMap.ConvertToEntity(response.Data);

			return Task.FromResult(responseBody);
		}
	}
}

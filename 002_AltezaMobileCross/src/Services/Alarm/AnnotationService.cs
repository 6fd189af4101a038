using Alteza.Mobile.Infrastructure.Repositories.Alarm;
using Alteza.Mobile.Model.Alarm;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Alarm
{
    /// <summary>
    /// Pass-through to the annotation repository, returning annotations for one alarm.
    /// </summary>
    public class AnnotationService : IAnnotationService
    {
        private readonly IAnnotationRepository annotationRepository;

        public AnnotationService(IAnnotationRepository annotationRepository)
        {
            this.annotationRepository = annotationRepository;
        }

        public async Task<AnnotationModel> Get(string alarmId)
        {
            return await this.annotationRepository.Get(alarmId);
        }
    }
}

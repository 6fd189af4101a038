using Alteza.Mobile.Model.Alarm;
using System.Threading.Tasks;

namespace Alteza.Mobile.Infrastructure.Repositories.Alarm
{
    public interface IAnnotationRepository
    {
        /// <summary>
        /// Get the annotation
        /// </summary>
        /// <param name="alarmId">Alarm id</param>
        /// <returns>Annotation</returns>
        Task<AnnotationModel> Get(string alarmId);
    }
}

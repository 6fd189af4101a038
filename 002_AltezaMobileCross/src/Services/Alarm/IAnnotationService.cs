/*
 * Contract for asynchronously fetching the annotation model of one alarm by its id.
 */
using Alteza.Mobile.Model.Alarm;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.Services.Alarm
{
    public interface IAnnotationService
    {
        Task<AnnotationModel> Get(string alarmId);
    }
}

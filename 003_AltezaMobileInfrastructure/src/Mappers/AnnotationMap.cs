using System;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Alarm;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    public static class AnnotationMap
    {
        /// <summary>
        /// Strips every "APP =&gt;" marker from the comment and trims what is left; a null or empty
        /// comment passes through unchanged.
        /// </summary>
        public static AnnotationModel ConvertToEntity(AnnotationResponse data)
            => new AnnotationModel
			{
                AlarmId = data.AlarmId,
                Comment = !string.IsNullOrEmpty(data.Comment) 
                    ? data.Comment.Replace("APP =>", "").Trim() 
                    : data.Comment,
                CorrelationId = data.CorrelationId,
                ServiceCode = data.ServiceCode,
                Status = data.Status,
                UserName = data.UserName
			};
    }
}

using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Infrastructure.Repositories.UnitMeasure;
using Alteza.Mobile.Model.Preference;
using System.Collections.Generic;

namespace Alteza.Mobile.Cross.Services.UnitMeasure
{
    public class UnitMeasureService : IUnitMeasureService
    {

        #region [Members]
        private readonly ITranslateService translateService;
        private readonly IUnitMeasureRepository unitMeasureRepository;

        #endregion

        #region [Constructors]

        public UnitMeasureService(IUnitMeasureRepository unitMeasureRepository, ITranslateService translateService)
        {
            this.unitMeasureRepository = unitMeasureRepository;
            this.translateService = translateService;
        }

        #endregion

        #region [Methods]



        #region [Public]

        /// <summary>
        /// Blocks on the repository task with .Result, so calling this on the UI thread holds it
        /// until the load ends, and failures surface wrapped in AggregateException.
        /// </summary>
        public List<UnitMeasureModel> GetAll()
        {
            var result = unitMeasureRepository.GetAll().Result;
            return  CreateTranslateText(result);
        }


        #endregion

        #region [Private]

        /// <summary>
        /// Replaces each ValueText key with its translation in place, mutating and returning the
        /// same list.
        /// </summary>
        private List<UnitMeasureModel> CreateTranslateText(List<UnitMeasureModel> unitsMeasure)
        {
            unitsMeasure.ForEach(x =>
            {
                x.ValueText = translateService.Get(x.ValueText);
            });
            return unitsMeasure;
        }

        #endregion
        #endregion


    }
}

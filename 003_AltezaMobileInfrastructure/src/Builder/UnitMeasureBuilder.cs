using Alteza.Mobile.Model.Preference;
using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Builder
{
    /// <summary>
    /// Fluent builder for unit-of-measure options; fields left unset stay empty strings.
    /// </summary>
    public class UnitMeasureBuilder
    {
        #region Attributes

        string description = string.Empty;
        string valueText = string.Empty;

        #endregion

        #region Methods

        /// <summary>
        /// Builds the fixed list of options, kilometres first and then miles; the order is the
        /// order shown.
        /// </summary>
        public static List<UnitMeasureModel> UnitMeasureBuild()
        {
            // ValueText holds resource keys such as "strKilometers", while Description holds the
            // display text.
            var definition = new List<UnitMeasureModel>
            {
                        UnitMeasureRecording()
                    .WithDescription("Kilometros")
                    .WithValueText("strKilometers")
                    .Build(),
                        UnitMeasureRecording()
                    .WithDescription("Millas")
                    .WithValueText("strMiles")
                    .Build()
            };

            return definition;
        }

        #endregion

        #region Builders

        /// <summary>
        /// Each call returns a new builder, so the options never share state.
        /// </summary>
        public static UnitMeasureBuilder UnitMeasureRecording()
        {
            return new UnitMeasureBuilder();
        }

        /// <summary>
        /// Build can be called more than once, and each call returns a new model.
        /// </summary>
        public UnitMeasureModel Build()
        {
            var unitMeasure = new UnitMeasureModel
            {
                Description = description,
                ValueText = valueText
            };

            return unitMeasure;
        }

        public UnitMeasureBuilder WithDescription(string description)
        {
            this.description = description;

            return this;
        }

        public UnitMeasureBuilder WithValueText(string valueText)
        {
            this.valueText = valueText;

            return this;
        }

        #endregion
    }
}

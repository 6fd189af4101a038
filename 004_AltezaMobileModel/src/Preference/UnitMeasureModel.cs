namespace Alteza.Mobile.Model.Preference
{
    /// <summary>
    /// One unit option: display text and stored value.
    /// </summary>
    public class UnitMeasureModel
    {
        public string Description { get; set; }
        public string ValueText { get; set; }
    }
}

namespace Alteza.Mobile.Model.Traffic
{
    /// <summary>
    /// Display text plus a numeric value.
    /// </summary>
    public class AttributeModel
    {
        public string Text { get; set; }
        public int Value { get; set; }
    }
}

namespace Alteza.Mobile.Model.Feature
{
    /// <summary>
    /// Channel ids of the products whose features are asked for. This app is channel 2, the
    /// channel its menu is asked for with.
    /// </summary>
    public static class ProductEcosystem
    {
        public const int Sat24 = 2;
    }
}

// Stand-in for Xamarin.Essentials' Android Platform: Init keeps the activity and its saved state.
// The parameters are typed object so that this netstandard stand-in needs no Android assembly;
// MainActivity passes an Android.App.Activity and an Android.OS.Bundle.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static object CurrentActivity { get; private set; }

        public static void Init(object activity, object bundle)
        {
            CurrentActivity = activity;
        }
    }
}

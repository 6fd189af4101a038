namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    using System.CodeDom.Compiler;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0114
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteShortConfigurationView : ContentPage
    {
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.ContentPage safetyRouteConfig;

        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::Alteza.Mobile.Cross.Views.SafetyRoute.SafetyRouteShortConfigurationView));
            safetyRouteConfig = this.FindByName<global::Xamarin.Forms.ContentPage>("safetyRouteConfig");
        }
    }
}

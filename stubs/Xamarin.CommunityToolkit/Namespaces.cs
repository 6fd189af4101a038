// Stand-in for Xamarin.CommunityToolkit's namespaces that the app imports but takes nothing from
// (ObjectModel, Extensions, UI.Views): each holds one internal marker so that it exists. Nothing
// public is added, and above all no Extensions.TranslateExtension, which would clash with the app's.
namespace Xamarin.CommunityToolkit.ObjectModel
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace Xamarin.CommunityToolkit.UI.Views
{
    internal static class NamespaceMarker
    {
    }
}

/*
 * Xamarin.Forms page whose layout comes from its compiled paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackView : ContentPage
    {
        public FeedbackView()
        {
            // Builds the XAML-declared controls, which must exist before code uses them.
            InitializeComponent();
        }
    }
}

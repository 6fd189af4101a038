namespace Alteza.Mobile.Cross.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommandTurnOnView : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandTurnOnView" /> class
        /// </summary>
        public CommandTurnOnView() =>
            InitializeComponent();
    }
}

using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Model.Setting;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.ViewModels
{
    public class BrowserViewModel : ViewModelBase
    {
        private string title;
        private string url;

        public string Title
        {
            get => this.title;
            set => SetPropertyValue(ref this.title, value);
        }

        public string Url
        {
            get => this.url;
            set => SetPropertyValue(ref this.url, value);
        }

        public override Task Initialize(object navigationData)
        {
            // Any other navigation data leaves Url and Title unchanged, including null from the
            // previous page.
            if (navigationData is SettingModel setting)
            {
                this.Url = setting.Url;
                this.Title = setting.Title;
            }

            return Task.CompletedTask;
        }

    }
}

using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.OnBoardingStart
{
	/// <summary>
	/// Onboarding page. Only IconPath and IsSelected notify the UI; other properties are meant to
	/// be set before binding.
	/// </summary>
	public class OnBoardingModel : NotifyPropertyChange
	{
		string iconPath;
		bool isSelected;

		public string BackgroundImage { get; set; }
		public string Description { get; set; }
		public string IconPath
		{
			get => iconPath;
			set => SetPropertyValue(ref iconPath, value);
		}

		public bool IsSelected
		{
			get => isSelected;
			set => SetPropertyValue(ref isSelected, value);
		}

		public string Title { get; set; }
	}
}

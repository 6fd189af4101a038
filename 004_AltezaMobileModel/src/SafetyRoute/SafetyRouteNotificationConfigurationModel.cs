using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.SafetyRoute
{
    /// <summary>
    /// Per-notification settings read from JSON text. IsValid starts true, so a fresh instance
    /// counts as valid until validation sets it false.
    /// </summary>
    public class SafetyRouteNotificationConfigurationModel : NotifyPropertyChange
    {
        bool defaultValue;
        bool enabled;
        bool visible;
		int paramenterValue;
		bool parameters;
		bool isValid;
		string validationMsg;

		public bool DefaultValue 
		{
			get { return defaultValue; }
			set { SetPropertyValue(ref defaultValue, value); }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { SetPropertyValue(ref enabled, value); }
		}

		public bool Visible
		{
			get { return visible; }
			set { SetPropertyValue(ref visible, value); }
		}

		public int ParamenterValue
		{
			get { return paramenterValue; }
			set { SetPropertyValue(ref paramenterValue, value); }
		}

		public bool Parameters
		{
			get { return parameters; }
			set { SetPropertyValue(ref parameters, value); }
		}

		public bool IsValid
		{
			get { return isValid; }
			set { SetPropertyValue(ref isValid, value); }
		}

		public string ValidationMsg
		{
			get { return validationMsg; }
			set { SetPropertyValue(ref validationMsg, value); }
		}

		public SafetyRouteNotificationConfigurationModel()
		{
			// Set through the property, so the change raises a notification like any later edit.
			IsValid = true;
		}
    }
}

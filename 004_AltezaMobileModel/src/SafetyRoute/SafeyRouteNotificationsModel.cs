using Newtonsoft.Json;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.SafetyRoute
{
    /// <summary>
    /// One safety-route alert option. Its Value defaults from the JSON held in Configuration.
    /// </summary>
    public class SafeyRouteNotificationsModel : NotifyPropertyChange
    {
        string key;
        bool value;
        string title;
        string description;
		string titleEnglish;
		string descriptionEnglish;
		string configuration;
		SafetyRouteNotificationConfigurationModel notifyConfiguration;

		public string Key
        {
            get { return key; }
			set { SetPropertyValue(ref key, value); }
        }
        public bool Value
        {
            get { return value; }
            set { SetPropertyValue(ref this.value, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetPropertyValue(ref title, value); }
        }
        public string Description
        {
            get { return description; }
            set { SetPropertyValue(ref description, value); }
        }

		/// <summary>
		/// Setting this parses the text into NotifyConfiguration and overwrites Value with that
		/// default, so any earlier Value is lost.
		/// </summary>
		public string Configuration
		{
			get { return configuration; }
			set
			{
				SetPropertyValue(ref configuration, value);

				// A null string leaves NotifyConfiguration and Value as they were; malformed JSON
				// throws from the deserializer.
				if (configuration != null)
				{
					NotifyConfiguration = JsonConvert.DeserializeObject<SafetyRouteNotificationConfigurationModel>(configuration);
					// Deserializing the text "null" yields a null object, so this line would then
					// throw.
					Value = NotifyConfiguration.DefaultValue;
				}
			}
		}

		public string TitleEnglish
		{
			get { return titleEnglish; }
			set { SetPropertyValue(ref titleEnglish, value); }
		}

		public string DescriptionEnglish
		{
			get { return descriptionEnglish; }
			set { SetPropertyValue(ref descriptionEnglish, value); }
		}

		public SafetyRouteNotificationConfigurationModel NotifyConfiguration 
		{
			get { return notifyConfiguration; }
			set { SetPropertyValue(ref notifyConfiguration, value); }
		}

	}
}

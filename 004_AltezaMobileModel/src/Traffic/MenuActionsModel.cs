using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Traffic
{
    public class MenuActionsModel : NotifyPropertyChange
    {
        /// <summary>
        /// Backed by a byte, and values follow declaration order from 0. Reordering the members
        /// changes stored numbers.
        /// </summary>
        public enum CommandType : byte
        {
            AssignRoute,
            FinishRoute,
            RouteHistory,
            Indications
        }

        string icon;
        public string Icon
        {
            get { return icon; }
            set { SetPropertyValue(ref icon, value); }
        }

        public bool IsDefault { get; set; }

        bool isVisible;
        public bool IsVisible
        {
            get { return isVisible; }
            set { SetPropertyValue(ref isVisible, value); }
        }

        string title;

        public string Title
        {
            get { return title; }
            set { SetPropertyValue(ref title, value); }
        }

        /// <summary>
        /// Derived from Label, yet setting Label raises no change for HasLabel, so bindings to it
        /// will not refresh.
        /// </summary>
        public bool HasLabel => !string.IsNullOrEmpty(Label);

        string label;

        public string Label
        {
            get { return label; }
            set { SetPropertyValue(ref label, value); }
        }

        public CommandType Type { get; set; }
    }
}

using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Traffic
{
    public class MenuActionsModel : NotifyPropertyChange
    {
        /// <summary>
        /// Backed by a byte, and values follow declaration order from 0. Reordering the members
        /// changes stored numbers. The upper-case names and the View names are those the menu
        /// builder and the detail screen use for the same actions.
        /// </summary>
        public enum CommandType : byte
        {
            AssignRoute,
            FinishRoute,
            RouteHistory,
            Indications,
            ASSIGN_ROUTE = AssignRoute,
            END_ROUTE = FinishRoute,
            ROUTE_HISTORY = RouteHistory,
            ViewHistory = RouteHistory,
            DIRECTIONS = Indications,
            ViewIndicators = Indications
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

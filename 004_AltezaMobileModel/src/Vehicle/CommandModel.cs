namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// A command the user may send to a vehicle. Key matches the product feature key.
    /// </summary>
    public class CommandModel
    {
        /// <summary>
        /// On, Off and AssignedRoute are the names the commands are built with; the other names of
        /// the same value are those the replies and the screens read (the list opens the turn-on
        /// page for SendMessage and the locate-then-turn-off page for Location).
        /// </summary>
        public enum CommandType
        {
            Interrogate,
            On,
            Off,
            AssignedRoute,
            FinishRoute,
            RouteHistory,
            TurnOn = On,
            SendMessage = On,
            PowerOn = On,
            TurnOff = Off,
            PowerOff = Off,
            Location = Off,
            AssignRoute = AssignedRoute
        }

        public CommandType Type { get; set; }
        public string Description { get; set; }
        public int Order { get; set; }
        public string Key { get; set; }
        public bool IsEnable { get; set; }
    }
}

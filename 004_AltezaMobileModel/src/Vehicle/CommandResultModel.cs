namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// Reply of the command server. CodeResponse carries its Accepted code.
    /// </summary>
    public class CommandResultModel
    {
        public int CodeResponse { get; set; }
        public string MessageReply { get; set; }
        public bool State { get; set; }
        public CommandModel.CommandType Type { get; set; }
        public int WaitTime { get; set; }
        public bool IsSatellital { get; set; }
        public int InterrogationsAvailable { get; set; }
        public string Token { get; set; }
        public string Date { get; set; }
    }
}

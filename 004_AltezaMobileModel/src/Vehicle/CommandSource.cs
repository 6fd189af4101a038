using System.Threading;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.Vehicle
{
    /// <summary>
    /// A command sent and still waiting for its reply, with the screen that sent it.
    /// </summary>
    public class CommandSource
    {
        public string ServiceCode { get; set; }
        public SourceAction Source { get; set; }
        public CancellationTokenSource CancellationTokenSource { get; set; }
    }
}

using System;
using System.Threading.Tasks;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.Facade
{
    internal static class CommandValidation
    {
        internal const int IntervalSeconds = 5;

        /// <summary>
        /// Asks whether the unit carried the command out, every five seconds, until it has or the
        /// command's wait time (in seconds) is spent; it asks at least once.
        /// </summary>
        internal static async Task<bool> WaitExecution(Func<Task<CommandResultModel>> validate, int waitTime)
        {
            for (var waited = 0; ; waited += IntervalSeconds)
            {
                if ((await validate()).State)
                    return true;

                if (waited + IntervalSeconds > waitTime)
                    return false;

                await Task.Delay(TimeSpan.FromSeconds(IntervalSeconds));
            }
        }
    }
}

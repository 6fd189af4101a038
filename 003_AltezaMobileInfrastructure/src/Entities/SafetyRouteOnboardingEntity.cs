using System;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// Onboarding state for safety routes: whether it is hidden for good, when it expires, and the
    /// channel.
    /// </summary>
    public class SafetyRouteOnboardingEntity
    {
        private DateTime expireDate;
        private bool noShowAgain;
        private string channel;

        public bool NoShowAgain
        {
            get { return noShowAgain; }
            set { noShowAgain = value; }
        }

        public DateTime ExpireDate
        {
            get { return expireDate; }
            set { expireDate = value; }
        }

        public string Channel
        {
            get { return channel; }
            set { channel = value; }
        }
    }
}

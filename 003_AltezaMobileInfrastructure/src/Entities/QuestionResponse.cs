using System.Collections.Generic;

namespace Alteza.Mobile.Infrastructure.Entities
{
    /// <summary>
    /// One feedback question; Order gives its position, and Type picks how it is answered.
    /// </summary>
    public class QuestionResponse
    {
        public int FeedbackId { get; set; }

        public byte Order { get; set; }

        /// <summary>
        /// Reactions apply to the reaction types; comment types take free text.
        /// </summary>
        public List<ReactionResponse> Reactions { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Enum values go by position, so reordering them changes what the numbers mean.
        /// </summary>
        public OptionType Type { get; set; }

        /// <summary>
        /// Types of response
        /// </summary>
        public enum OptionType
        {
            /// <summary>
            /// Comment response
            /// </summary>
            Comment,

            /// <summary>
            /// Reaction response
            /// </summary>
            Reaction,

            /// <summary>
            /// Reaction to the alarms option
            /// </summary>
            ReactionAlarms,

            /// <summary>
            /// Comment to the alarms option
            /// </summary>
            CommentAlarms
        }
    }
}

using System.Collections.ObjectModel;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Feedback
{
    /// <summary>
    /// Feedback form. Comment and CommentVisible notify the UI; Reactions can be replaced without
    /// notice.
    /// </summary>
    public class FeedbackModel : NotifyPropertyChange
    {
        public string AnswerReaction { get; set; }
        public string AnwserComments { get; set; }
        
        string comment;
        public string Comment
        {
            get { return comment; }
            set { SetPropertyValue(ref comment, value); }
        }

        bool commentVisible;
        public bool CommentVisible
        {
            get { return commentVisible; }
            set { SetPropertyValue(ref commentVisible, value); }
        }

        public int FeedbackId { get; set; }
        public ObservableCollection<ReactionModel> Reactions { get; set; }
    }
}

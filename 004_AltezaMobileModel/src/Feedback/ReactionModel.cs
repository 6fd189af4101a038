using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Feedback
{
    /// <summary>
    /// One selectable reaction icon. ChangeImage and AlternateSource allow a second image to be
    /// shown.
    /// </summary>
    public class ReactionModel :NotifyPropertyChange
    {
        string alternateSource;
        public string AlternateSource 
        {
            get { return alternateSource; }
            set { SetPropertyValue(ref alternateSource, value); }
        }

        bool changeImage;
        public bool ChangeImage
        {
            get { return changeImage; }
            set { SetPropertyValue(ref changeImage, value); }
        }

        string source;
        public string ImageSource 
        {
            get { return source; }
            set { SetPropertyValue(ref source, value); }
        }

        bool selected;
        public bool Selected 
        {
            get { return selected; }
            set { SetPropertyValue(ref selected, value); }
        }

        /// <summary>
        /// A byte, so values run 0 to 255.
        /// </summary>
        byte values;
        public byte Value 
        {
            get { return values; }
            set { SetPropertyValue(ref values, value); }
        }
    }
}

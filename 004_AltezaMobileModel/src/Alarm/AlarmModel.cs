/*
 * Holds one alarm with its ids, type, place, annotations, extra data and its read, deleted and
 * attention flags. Only AttentionRequired, Comment, Deleted, Description and Read go through
 * SetPropertyValue; the rest are plain auto-properties. HasAdditionalInfo is recomputed on every
 * read and is true only when Data is non-null and non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmModel : NotifyPropertyChange
    {
        #region Declaration Variables

        private bool attentionRequired;
        private string comment;
        private bool deleted;
        private string description;
        private bool read;


        #endregion

        #region Properties

        public string Address { get; set; }
        public AlarmTypeModel AlarmType { get; set; }
        public List<AnnotationModel> Annotations { get; set; }
        public bool AttentionRequired { get => attentionRequired; set => SetPropertyValue(ref attentionRequired, value); }
        public string Comment
        {
            get { return comment; }
            set
            {
                // A value over 200 characters is dropped silently: the old comment stays and
                // nothing is thrown. Null is stored.
                if (value == null || value.Length <= 200)
                {
                    SetPropertyValue(ref comment, value);
                }
            }
        }
        public List<InfoModel> Data { get; set; }
        public bool Deleted { get => deleted; set => SetPropertyValue(ref deleted, value); }
        /// <summary>
        /// Cleaning reads Address at the moment of the set, so set Address first. A later change to
        /// Address does not redo the stored Description.
        /// </summary>
        public string Description{ get => description; set => SetPropertyValue(ref description, ReplaceText(value)); }
        public DateTime EventDate { get; set; }
        public bool HasAdditionalInfo => Data != null && Data.Any();
        public string Id { get; set; }
        public bool IsPlatform { get; set; }
        public DateTime? LastModified { get; set; }
        public LocationModel Location { get; set; }
        public string Message { get; set; }
        public string Priority { get; set; }
        public bool Read { get => read; set => SetPropertyValue(ref read, value); }
        public string ServiceCode { get; set; }
        public AlarmStatus Status { get; set; }
        public string Title { get; set; }
        public string UserAttendFull { get; set; }
        public string UserName { get; set; }

        #endregion

        #region Private Methods
        /// <summary>
        /// Removes every "Tuvo un " and "Tuvo una ", case-sensitive and anywhere in the text, then
        /// every occurrence of Address. The first pattern never matches inside the second, because
        /// "un" there is followed by "a". Example: Address "Zona A" and "Tuvo un choque Zona A"
        /// give "choque " with a trailing space. Null or empty input comes back unchanged.
        /// </summary>
        private string ReplaceText(string value)
        {
            var descr = value;
            if (!string.IsNullOrEmpty(descr))
            {
                descr = descr.Replace("Tuvo un ", string.Empty).Replace("Tuvo una ", string.Empty);
                if (!string.IsNullOrEmpty(Address))
                {
                    descr = descr.Replace(Address, string.Empty);
                }
            }

            return descr;
        }
        #endregion

    }
}

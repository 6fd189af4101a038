/*
 * Holds one alarm row of a paged list: service code, text, date, place, read flag, child count,
 * priority, and its detail and status objects. Nine properties write through SetPropertyValue,
 * while TypeId and AttentionRequired are plain auto-properties. The backing fields are public, so
 * code that writes them directly skips SetPropertyValue.
 */
using System;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Enumerations;

namespace Alteza.Mobile.Model.Alarm
{
    public class AlarmModelV2 : NotifyPropertyChange
    {
        public string serviceCode;
        public string description;
        public DateTime eventDate;
        public string address;
        public bool read;
        public short quantityChild;
        public AlarmDetail detail;
        public AlarmDetailStatus detailStatus;
        public short priority;

        public string ServiceCode { get => serviceCode; set => SetPropertyValue(ref serviceCode, value); }
        public string Description { get => description; set => SetPropertyValue(ref description, value); }
        public DateTime EventDate { get => eventDate; set => SetPropertyValue(ref eventDate, value); }
        public string Address { get => address; set => SetPropertyValue(ref address, value); }
        public bool Read { get => read; set => SetPropertyValue(ref read, value); }
        public short QuantityChild { get => quantityChild; set => SetPropertyValue(ref quantityChild, value); }
        /// <summary>
        /// Replacing Detail or DetailStatus goes through SetPropertyValue here. Edits inside those
        /// objects go through their own.
        /// </summary>
        public AlarmDetail Detail { get => detail; set => SetPropertyValue(ref detail, value); }
        public AlarmDetailStatus DetailStatus { get => detailStatus; set => SetPropertyValue(ref detailStatus, value); }
        public short Priority { get => priority; set => SetPropertyValue(ref priority, value); }
        public short TypeId { get; set; }
        public bool AttentionRequired { get; set; }
    }

}

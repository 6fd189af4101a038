/*
 * One named entry of an alarm's extra data. Value is an untyped object, and the Type string
 * describes it.
 */
using System;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Alarm
{
    public class InfoModel : NotifyPropertyChange
    {
        public string Key { get; set; }
        public string Type { get; set; }
        public object Value { get; set; }
    }
}

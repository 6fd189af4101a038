using System;
using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.Nps
{
    /// <summary>
    /// Survey prompt state. Only IsEnable notifies the UI.
    /// </summary>
    public class NpsModel : NotifyPropertyChange
    {
        public DateTime DateAppear { get; set; }
        public DateTime DateModified { get; set; }
        public int HowManyApppeared { get; set; }
        public bool IsAnswear { get; set; }
        
        bool isEnable;
        public bool IsEnable
        {
            get { return isEnable; }
            set { SetPropertyValue(ref isEnable, value); }
        }

        public string Url { get; set; }
        public string UserName { get; set; }
    }
}

using Alteza.Mobile.Model.Base;

namespace Alteza.Mobile.Model.PaymentMethods
{
    /// <summary>
    /// Payment method row; plain properties raise no change notifications.
    /// </summary>
    public class PaymentMethodsModel : NotifyPropertyChange
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public bool LineVisible { get; set; }
    }
}

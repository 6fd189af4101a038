namespace Alteza.Mobile.Cross.Enum
{
    /// <summary>
    /// Names of the invoice actions sent to analytics.
    /// </summary>
    public enum ActionType
    {
        GoToPlaceToPay,
        GoToPlaceToPayInvoiceCheckList,
        ViewDetail
    }
}

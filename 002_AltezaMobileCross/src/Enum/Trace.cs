namespace Alteza.Mobile.Cross.Enum
{
    /// <summary>
    /// The action of an analytics event; its name is sent as the event's action.
    /// </summary>
    public enum Trace
    {
        ACTION,
        Action,
        Add,
        BUSINESS,
        ButtonTapEvent,
        Click,
        click,
        Contact,
        CustomEvent,
        Engage,
        Feature,
        finish,
        GoBack,
        Info,
        InfoDetail,
        Information,
        InformationTrace,
        MapFragment,
        NavigateToPage,
        Navigation,
        navigation,
        NavigationEvent,
        pin,
        Request,
        route,
        RoutePartSelected,
        SCREEN_VIEW,
        share,
        SharedRoute,
        show,
        Success,
        TrackCommand,
        USER,
        USER_TRACE,
        UserEvent,
        WARNING
    }
}

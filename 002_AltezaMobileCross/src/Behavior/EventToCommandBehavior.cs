/*
 * Links an event of a view to an ICommand. When attached, the behavior records the view, follows
 * its BindingContext and hooks the named event by reflection. Changing EventName later unhooks the
 * old handler and hooks the new one. Each raised event goes to OnEvent, which picks the parameter
 * and runs the command if it can execute; detaching unhooks both the handler and the
 * BindingContext listener.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Behavior
{
    /// <summary>
    /// Runs Command when the attached view raises the event named by EventName. The command gets
    /// CommandParameter when it is set, otherwise the event's arguments. The behavior takes the
    /// view's BindingContext so that its bindings resolve against the same source.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null,
                propertyChanged: (b, o, n) => ((EventToCommandBehavior)b).RegisterEvent((string)n));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior), null);

        /// <summary>
        /// Looked up once. CreateDelegate later binds it to each event's handler type, which works
        /// when that type's two parameters are reference types that the object parameters accept.
        /// </summary>
        static readonly MethodInfo OnEventMethod = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));

        View associatedObject;
        EventInfo eventInfo;
        Delegate eventHandler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            associatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            // EventName may have been set before attaching, when RegisterEvent returned early
            // because there was no view yet, so the handler is hooked here.
            RegisterEvent(EventName);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // Unhooks before associatedObject is cleared, because DeregisterEvent needs the view
            // to remove the handler.
            DeregisterEvent();
            bindable.BindingContextChanged -= OnBindingContextChanged;
            associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = associatedObject.BindingContext;
        }

        void RegisterEvent(string name)
        {
            // Removes any earlier handler first, so renaming the event never leaves two hooks; a
            // null or empty name leaves none.
            DeregisterEvent();
            if (associatedObject == null || string.IsNullOrEmpty(name))
            {
                return;
            }

            eventInfo = associatedObject.GetType().GetRuntimeEvent(name);
            if (eventInfo == null)
            {
                // An unknown name throws here, from OnAttachedTo or, if the view is already
                // attached, from the EventName setter.
                throw new ArgumentException($"EventToCommandBehavior: can't register the '{name}' event.");
            }

            eventHandler = OnEventMethod.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(associatedObject, eventHandler);
        }

        void DeregisterEvent()
        {
            if (eventInfo != null && associatedObject != null)
            {
                eventInfo.RemoveEventHandler(associatedObject, eventHandler);
            }

            eventInfo = null;
            eventHandler = null;
        }

        void OnEvent(object sender, object eventArgs)
        {
            // CommandParameter wins when set; otherwise the event's arguments are passed on, for
            // example the ItemTappedEventArgs of a list's ItemTapped.
            var parameter = CommandParameter ?? eventArgs;
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}

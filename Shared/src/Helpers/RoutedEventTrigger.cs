/*
 * A trigger that fires on whatever routed event is set in RoutedEvent. It can attach to a
 * FrameworkElement directly or to the element of a Behavior.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;

namespace Shared.Helpers
{
    public class RoutedEventTrigger : EventTriggerBase<DependencyObject>
    {
        public RoutedEvent RoutedEvent { get; set; }

        protected override void OnAttached()
        {
            Behavior behavior = AssociatedObject as Behavior;
            FrameworkElement associatedElement = AssociatedObject as FrameworkElement;

            // When the trigger is attached to a Behavior, it listens on that behavior's associated
            // element instead.
            if (behavior != null)
            {
                associatedElement = ((IAttachedObject)behavior).AssociatedObject as FrameworkElement;
            }

            if (associatedElement == null)
            {
                // Thrown at attach time when no FrameworkElement can be found by either route.
                throw new ArgumentException("Routed Event trigger can only be associated to framework elements");
            }

            if (RoutedEvent != null)
            {
                // With this AddHandler overload, events already marked handled are not delivered
                // to the trigger. If RoutedEvent is null, no handler is added and the trigger
                // never fires.
                associatedElement.AddHandler(RoutedEvent, new RoutedEventHandler(OnRoutedEvent));
            }
        }

        void OnRoutedEvent(object sender, RoutedEventArgs args)
        {
            base.OnEvent(args);
        }

        protected override string GetEventName()
        {
            return RoutedEvent.Name;
        }
    }
}

/*
 * Closes the attached window when its CloseTrigger dependency property changes to true, so a
 * binding to a boolean can close the window.
 */
using System.Windows;
using System.Windows.Interactivity;
using JetBrains.Annotations;

namespace Common.Helpers.Behavior {
    [UsedImplicitly]
    public class CloseWindowBehavior : Behavior<Window> {
        /// <summary>
        /// WPF calls the change callback only when the value actually changes. Setting true twice
        /// closes the window once, while going to false and then to true again calls Close again.
        /// </summary>
        public static readonly DependencyProperty CloseTriggerProperty = DependencyProperty.Register("CloseTrigger",typeof(
                                                                                                                            bool),typeof(
                                                                                                                                             CloseWindowBehavior),new PropertyMetadata(
                                                                                                                                                                                           false,
                                                                                                                                                                                           OnCloseTriggerChanged));
        public bool CloseTrigger {
            get {return (bool) GetValue(CloseTriggerProperty);}
            set {SetValue(CloseTriggerProperty,value);}
        }

        static void OnCloseTriggerChanged(DependencyObject d,DependencyPropertyChangedEventArgs e) {
            var target=d as CloseWindowBehavior;
            if(target!=null) {
                target.OnCloseTriggerChanged();
            }
        }

        /// <summary>
        /// A change to false is ignored, and only the new value true closes the window.
        /// </summary>
        void OnCloseTriggerChanged() {
            if(this.CloseTrigger) {
                this.AssociatedObject.Close();
            }
        }
    }
}

/*
 * Slider that keeps a bound source from being updated while the thumb is dragged. At drag start it
 * saves the Value binding, removes it and keeps the current value as a local value. At drag end it
 * puts the binding back and reapplies the dragged value. A drag on an unbound slider behaves like
 * a plain Slider.
 */
namespace Ui.CustomControls
{
    using Ui;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    public class SliderNoDragUpdates : Slider
    {
        bool _deferValueUpdates;
        Binding _deferredBinding;

        protected override void OnThumbDragStarted(DragStartedEventArgs e)
        {
            base.OnThumbDragStarted(e);
            BindingExpression valueBindingExpression = BindingOperations.GetBindingExpression(this, ValueProperty);

            if (valueBindingExpression != null)
            {
                // Set before the binding is cleared, so that OnValueChanged skips the base handler
                // for the change that ClearBinding and SetValue raise.
                _deferValueUpdates = true;
                _deferredBinding = (Binding)valueBindingExpression.ParentBinding;
                try
                {
                    // Read first, because ClearBinding would otherwise drop Value to its local or
                    // default value.
                    var tempValue = this.Value;
                    BindingOperations.ClearBinding(this, ValueProperty);
                    SetValue(ValueProperty, tempValue);
                }
                finally
                {
                    _deferValueUpdates = false;
                }
            }
        }

        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            if (_deferredBinding != null)
            {
                var currentValue = Value;
                // Re-binding can pull the source's older value back, so the dragged value is then
                // set with SetCurrentValue, which keeps the binding in place.
                BindingOperations.SetBinding(this, ValueProperty, _deferredBinding);
                SetCurrentValue(ValueProperty, currentValue);

                _deferredBinding = null;
            }

            base.OnThumbDragCompleted(e);
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            // True only during the binding swap at drag start, so ordinary drag moves still raise
            // ValueChanged.
            if (!_deferValueUpdates)
            {
                base.OnValueChanged(oldValue, newValue);
            }
        }
    }
}

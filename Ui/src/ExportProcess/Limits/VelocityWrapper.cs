/*
 * Holds the limits that VelocityValidationRule reads. Velocity, StepsPerUnit and MaxStepsFrequency
 * are dependency properties, so they can be bound, and they default to NaN, which makes the rule
 * skip the check that uses them. MinStepsFrequency and MinVelocity are plain fields that cannot
 * take bindings.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Ui.ExportProcess.Limits {
    class VelocityWrapper : DependencyObject {
        public static readonly DependencyProperty VelocityProperty;
        public static readonly DependencyProperty StepsPerUnitProperty;
        public static readonly DependencyProperty MaxStepsFrequencyProperty;
        private double minStepsFrequency;
        private double minVelocity;

        public double Velocity {
            get { return (double)GetValue(VelocityProperty); }
            set { SetValue(VelocityProperty, value); }
        }

        public double StepsPerUnit {
            get { return (double)GetValue(StepsPerUnitProperty); }
            set { SetValue(StepsPerUnitProperty, value); }
        }

        public double MaxStepsFrequency {
            get { return (double)GetValue(MaxStepsFrequencyProperty); }
            set { SetValue(MaxStepsFrequencyProperty, value); }
        }

        public double MinStepsFrequency {
            get { return minStepsFrequency; }
            set { minStepsFrequency = value; }
        }

        public double MinVelocity {
            get { return minVelocity; }
            set { minVelocity = value; }
        }

        public VelocityWrapper() : base() {
            // Double.MinValue is used rather than NaN: the rule's NaN test passes, but no finite
            // number is below it, so the minimum checks never fail until a real value is set.
            MinStepsFrequency = Double.MinValue;
            MinVelocity = Double.MinValue;
        }

        static VelocityWrapper() {
            // FrameworkPropertyMetadata gives each property NaN as its default, and a NaN
            // MaxStepsFrequency makes the rule accept every value.
            VelocityProperty = DependencyProperty.Register(nameof(Velocity), typeof(double), typeof(VelocityWrapper),
                                                           new FrameworkPropertyMetadata(Double.NaN));

            StepsPerUnitProperty = DependencyProperty.Register(nameof(StepsPerUnit), typeof(double), typeof(VelocityWrapper),
                                                               new FrameworkPropertyMetadata(Double.NaN));

            MaxStepsFrequencyProperty = DependencyProperty.Register(nameof(MaxStepsFrequency), typeof(double), typeof(VelocityWrapper),
                                                                    new FrameworkPropertyMetadata(Double.NaN));
        }
    }
}

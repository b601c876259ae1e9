/*
 * Fills a TextBlock with a format string whose {0} is the localized name of a distance unit. The
 * name comes from the application resource whose key is "Tb", then the DistanceUnits member name,
 * then "Name". It is inserted into AlternateContent when HasAlternateContent is true, and into
 * Format otherwise. The text is built when the behavior attaches and is rebuilt whenever any of
 * its four properties changes afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Common.Collections;
using JetBrains.Annotations;

namespace Common.Helpers.Behavior {
    [UsedImplicitly]
    public class DistanceUnitsTextBehavior : Behavior<TextBlock> {
        #region Properties

        /// <summary>
        /// Defaults to Metric. The G format gives the member name, so the resource key becomes
        /// TbMetricName.
        /// </summary>
        public static readonly DependencyProperty DistanceUnitPropety = DependencyProperty.Register("DistanceUnit",typeof(
                                                                                                                            DistanceUnits),typeof(
                                                                                                                                                        DistanceUnitsTextBehavior),new UIPropertyMetadata(
                                                                                                                                                                                                          DistanceUnits.
                                                                                                                                                                                                              Metric,
                                                                                                                                                                                                          PropertyChanged));
        /// <summary>
        /// Defaults to an empty string, which String.Format turns into empty text, so the TextBlock
        /// stays blank until a format containing {0} is supplied.
        /// </summary>
        public static readonly DependencyProperty FormatPropery = DependencyProperty.Register("Format",typeof(string),
                                                                                              typeof(
                                                                                                  DistanceUnitsTextBehavior),
                                                                                              new UIPropertyMetadata(
                                                                                                  string.Empty,
                                                                                                  PropertyChanged));
        /// <summary>
        /// Switches the source of the format from Format to AlternateContent, and both are filled
        /// with the same unit name.
        /// </summary>
        public static readonly DependencyProperty HasAlternateContentProperty = DependencyProperty.Register(
            "HasAlternateContent",typeof(bool),typeof(DistanceUnitsTextBehavior),
            new UIPropertyMetadata(false,PropertyChanged));
        public static readonly DependencyProperty AlternateContentProperty = DependencyProperty.Register(
            "AlternateContent",typeof(string),typeof(DistanceUnitsTextBehavior),
            new UIPropertyMetadata(string.Empty,PropertyChanged));

        /// <summary>
        /// Shared change callback for all four properties. Changes made before attachment are
        /// skipped because there is no TextBlock yet, and OnAttached builds the text then.
        /// </summary>
        static void PropertyChanged(DependencyObject d,DependencyPropertyChangedEventArgs e) {
            var target=(DistanceUnitsTextBehavior) d;
            if(target.AssociatedObject==null) {
                return;
            }
            SetText(target);
        }

        static void SetText(DistanceUnitsTextBehavior behavior) {
            var distanceUnit=behavior.GetValue(DistanceUnitPropety);
            var format=(string) behavior.GetValue(FormatPropery);
            var alternateContent=(string) behavior.GetValue(AlternateContentProperty);
            // With Format "Distance ({0})" and a TbMetricName resource holding "m", the text
            // becomes "Distance (m)". FindResource throws when the key is missing, and
            // String.Format throws on a null format.
            behavior.AssociatedObject.Text=(bool)behavior.GetValue(HasAlternateContentProperty)
                                               ?
                                                   String.Format(alternateContent,
                                                                 Application.Current.FindResource(String.Format("Tb{0:G}Name",distanceUnit)))
                                               :
                                                   String.Format(format,Application.Current.FindResource(String.Format("Tb{0:G}Name",distanceUnit)));
        }

        public DistanceUnits DistanceUnit {
            get {return (DistanceUnits) GetValue(DistanceUnitPropety);}
            set {SetValue(DistanceUnitPropety,value);}
        }

        public string Format {
            get {return (string) GetValue(FormatPropery);}
            set {SetValue(FormatPropery,value);}
        }

        public bool HasAlternateContent {
            get {return (bool) GetValue(HasAlternateContentProperty);}
            set {SetValue(HasAlternateContentProperty,value);}
        }

        public string AlternateContent {
            get {return (string) GetValue(AlternateContentProperty);}
            set {SetValue(AlternateContentProperty,value);}
        }

        #endregion

        /// <summary>
        /// Builds the text on attach, picking up property values that were set before the behavior
        /// was attached.
        /// </summary>
        protected override void OnAttached() {
            SetText(this);
        }
    }
}

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Common.Resources.Languages;
using GalaSoft.MvvmLight.Ioc;

namespace Ui.Helpers
{
    /// <summary>
    ///     Text box which evaluates the entered arithmetic expression when it loses the focus.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    public class CalculateTextBoxData : TextBox
    {
        // ==================================================
        // FIELDS

        #region ATTRIBUTES

        /// <summary>
        ///     Gets or sets if the calculated value is rounded to an integer.
        /// </summary>
        public bool IsIntWrapper
        {
            get { return _isIntWrapper; }
            set { _isIntWrapper = value; }
        }

        private bool _isIntWrapper;

        /// <summary>
        /// Data used to store the language
        /// </summary>
        private string _language;

        #endregion ATTRIBUTES

        // ==================================================
        // CONSTRUCTORS

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculateTextBoxData" /> class.
        /// </summary>
        public CalculateTextBoxData()
        {
            // The language is read here and then kept current through LanguageChanged, so the
            // container must already hold a LocalizationManager when the control is built.
            LocalizationManager localizationManager = SimpleIoc.Default.GetInstance<LocalizationManager>();
            _language = localizationManager.CurrentCulture.TwoLetterISOLanguageName;
            // The handler keeps this control reachable from the manager, so it is attached only
            // while the control is loaded; on load the language is read again in case it changed.
            EventHandler<Common.EventArgs.EventArgs<System.Globalization.CultureInfo>> languageChanged = (sender, args) => { _language = args.Data.TwoLetterISOLanguageName; };
            Loaded += (sender, args) =>
            {
                _language = localizationManager.CurrentCulture.TwoLetterISOLanguageName;
                localizationManager.LanguageChanged -= languageChanged;
                localizationManager.LanguageChanged += languageChanged;
            };
            Unloaded += (sender, args) => { localizationManager.LanguageChanged -= languageChanged; };
            LostFocus += TextBoxAreaLostFocus;
        }

        /// <summary>
        /// Method which gets invoked by a lost focus event. This calculates the correct text in the textbox.
        /// </summary>
        /// <param name="sender">is the caller of the event</param>
        /// <param name="e">are the event args which gets transferred over</param>
        private void TextBoxAreaLostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            // The direct cast throws on a sender of another type, so this check only covers a null
            // sender.
            if (textBox == null)
            {
                return;
            }

            textBox.Text = CalculateBoxText(textBox.Text);
        }

        /// <summary>
        /// Method which calculates the text in the given textbox.
        /// </summary>
        /// <param name="textBoxText"> representing the text in the textbox.</param>
        /// <returns>the calculated text as a string</returns>
        private string CalculateBoxText(string textBoxText)
        {
            var result = "";
            double calculation;

            // Replace the comma with the decimal point so Mathparser can process it.
            textBoxText = textBoxText.Replace(',', '.');

            // mxparser reads '.' as the decimal point, so the comma replacement above must come
            // first. For example, "1,5*2" becomes "1.5*2" and evaluates to 3.
            var mathEx = new org.mariuszgromada.math.mxparser.Expression(textBoxText);
            // An expression that cannot be evaluated gives NaN, which is then written back as text
            // instead of raising an error.
            calculation = mathEx.calculate();

            if (this.IsIntWrapper)
            {
                // Math.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
                calculation = Math.Round(calculation);
                // ToString uses the current thread culture, so the separator in the result depends
                // on that culture and not only on the replacement below.
                result = calculation.ToString();
            }
            else
            {
                result = calculation.ToString();
            }

            // Points turn into commas for a language that writes decimals with a comma, so the
            // binding reads the text back in the view's language.
            if (System.Globalization.CultureInfo.GetCultureInfo(_language).NumberFormat.NumberDecimalSeparator == ",")
            {
                // Replace the decimal point with a comma
                result = result.Replace('.', ',');
            }

            return result;
        }

        #endregion
    }
}

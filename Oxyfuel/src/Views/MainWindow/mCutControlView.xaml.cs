/*
 * Code-behind for a WPF user control that builds its XAML-defined content and then sets its
 * language from the translation manager.
 */
using Oxyfuel.ViewModels;
using System.Windows.Controls;

namespace Oxyfuel.Views.MainWindow
{
    /// <summary>
    /// Interaction logic for mCutControlView.xaml.
    /// </summary>
    public partial class mCutControlView : UserControl
    {
        #region PUBLIC METHODS

        public mCutControlView()
        {
            this.InitializeComponent();

            // Language is inherited by child elements, so bindings inside this control format with
            // this culture.
            this.Language = oTranslationManager.tmGetElementLanguage();
        }

        #endregion // PUBLIC METHODS
    }
}

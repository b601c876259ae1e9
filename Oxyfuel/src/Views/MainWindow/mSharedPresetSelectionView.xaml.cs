/*
 * Code-behind for a WPF user control that loads its XAML content, then sets its display language
 * from the translation manager.
 */
using System.Windows.Controls;

namespace Oxyfuel.Views.MainWindow
{
    /// <summary>
    /// Interaction logic for mSharedPresetSelectionView.xaml
    /// </summary>
    public partial class mSharedPresetSelectionView : UserControl
    {
        #region PUBLIC METHODS
        
        public mSharedPresetSelectionView()
        {
            this.InitializeComponent();

            // Set after InitializeComponent so the language flows down to every element the XAML
            // just created.
            this.Language = oTranslationManager.tmGetElementLanguage();
        }

        #endregion // PUBLIC METHODS
    }
}

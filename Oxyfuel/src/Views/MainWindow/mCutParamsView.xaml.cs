/*
 * WPF code-behind whose only work is loading the control's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Oxyfuel.Views.MainWindow
{
    /// <summary>
    /// Interaktionslogik für mCutParamsView.xaml
    /// </summary>
    public partial class mCutParamsView : UserControl
    {
        public mCutParamsView()
        {            
            // XAML-declared elements exist only after this call returns.
            InitializeComponent();                                   
        
        }
    }
}

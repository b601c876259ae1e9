namespace Ui.Views
{
    using System.Windows.Controls;
    using static Ui.Views.ViewLocalization;

    /// <summary>
    /// Interaction logic for stSpindleAnalog.xaml
    /// </summary>
    public partial class stSpindleAnalog : UserControl
    {
        public stSpindleAnalog()
        {
            // PrepareView runs before InitializeComponent, so named controls such as
            // CmbSpindlePwmPin are still null here and it must not touch them.
            PrepareView(this);
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for stSpindleDiscrete.xaml
    /// </summary>
    public partial class stSpindleDiscrete : UserControl
    {
        public stSpindleDiscrete()
        {
            // Same order as the analog page: PrepareView first, named controls only after
            // InitializeComponent.
            PrepareView(this);
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for stSpindleGeneral.xaml
    /// </summary>
    public partial class stSpindleGeneral : UserControl
    {
        public stSpindleGeneral()
        {
            // Same order here; TbSpinUpDelay and the other named controls exist only after
            // InitializeComponent.
            PrepareView(this);
            this.InitializeComponent();
        }
    }
}

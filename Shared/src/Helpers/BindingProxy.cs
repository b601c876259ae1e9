/*
 * A Freezable with one dependency property, Data, which defaults to null; as a Freezable, an
 * instance declared in resources can still take part in data binding.
 */
namespace Shared.Helpers
{
    using System.Windows;

    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        /// <summary>
        /// Freezable calls this factory when cloning, so it must return a new instance of this
        /// exact type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        #region Public Fields

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new PropertyMetadata(null));

        #endregion

        #region Public Methods and Operators

        public object Data
        {
            get
            {
                return this.GetValue(DataProperty);
            }
            set
            {
                this.SetValue(DataProperty, value);
            }
        }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common.Collections;
using Common.Constants;
using Common.EventArgs;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight.Command;

namespace Common.ViewModels
{
    /// <summary>
    /// Represents visual state of the process.
    /// Clase usada para referenciar el estado del proceso de diseño y ajuste de tamaño de fuente del proceso. 
    /// </summary>
    public class CommonVisualState : INotifyPropertyChanged
    {
        #region Fields

        private double _fontSize;
        private DistanceUnits _currentUnits;
        private double _currentFontSize;
        private double _userMaxFontSize;
        private bool _isFontSizeFrozen;
        private double _defaultFontSize;
        private bool _isVerticalMainwindow;

        #endregion Fields

        #region Events

        /// <summary>
        /// Event raised when the font size is changed.
        /// </summary>
        public event EventHandler<EventArgs<double>> FontSizeChanged;

        /// <summary>
        /// Raises the <see cref="FontSizeChanged"/> event.
        /// </summary>
        /// <param name="newSize">The new font size.</param>
        /// <remarks>
        /// Parámetro usado en la generación del evento del estado visual de la fuente.
        /// </remarks>
        protected virtual void OnFontSizeChanged(double newSize)
        {
            FontSizeChanged?.Invoke(this, new EventArgs<double>(newSize));
        }

        /// <summary>
        /// Event raised when the default font size is changed.
        /// </summary>
        public event EventHandler<EventArgs<double?>> DefaultFontSizeChanged;

        /// <summary>
        /// Raises the <see cref="DefaultFontSizeChanged"/> event.
        /// </summary>
        /// <param name="newValue">The new default font size.</param>
        /// <remarks>
        /// Parámetro usado en la generación del evento del estado visual de la fuente default.
        /// </remarks>
        protected virtual void OnDefaultFontSizeChanged(double? newValue)
        {
            DefaultFontSizeChanged?.Invoke(this, new EventArgs<double?>(newValue));
        }

        /// <summary>
        /// Event raised when the font size window state is changed.
        /// </summary>
        public event EventHandler<EventArgs<bool>> FontSizeStateChanged;

        /// <summary>
        /// Raises the <see cref="FontSizeStateChanged"/> event.
        /// </summary>
        /// <param name="state">The flag indicating whether the font size is frozen.</param>
        /// <remarks>
        /// Parámetro usado en la generación del evento del estado de la ventana de cambio de la fuente.
        /// </remarks>
        protected virtual void OnFontSizeStateChanged(bool state)
        {
            FontSizeStateChanged?.Invoke(this, new EventArgs<bool>(state));
        }
        #endregion Events

        /// <summary>
        /// Instantiates a new instance of this class.
        /// </summary>
        /// <remarks>
        /// Constructor de la clase del estado visual.
        /// </remarks>
        public CommonVisualState()
        {
            // The view passes routed event arguments to the slider command. The reset command
            // takes no parameter.
            SliderValueChangedCommand = new RelayCommand<RoutedPropertyChangedEventArgs<double>>(HandleSliderValueChanged);
            ResetFontSizeCommand = new RelayCommand(SetDefaultFontSize);


            // FontSize is assigned before DefaultFontSize, so during this call DefaultFontSize is
            // still 0 and FontSizeScale would divide by zero if read. The setter compares against
            // the field's starting 0, so it normally runs in full and also sets CurrentFontSize.
            FontSize = CommonSharedConstants.DefaultFontSize;
            UserMaxFontSize = CommonSharedConstants.MaxFontSize;
            DefaultFontSize = CommonSharedConstants.DefaultFontSize;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que setea o frena el tamaño de la fuente de la clase.
        /// </remarks>
        public double FontSize
        {
            get
            {
                return _fontSize;
            }
            set
            {
                // Changes smaller than FontValueDifference are dropped completely. CurrentFontSize
                // keeps its value and no event is raised.
                if (IsFontSizeEquals(value))
                {
                    return;
                }

                _fontSize = value;
                // CurrentFontSize follows every accepted FontSize. The slider moves
                // CurrentFontSize alone, so the two differ until a value is committed.
                CurrentFontSize = value;
                OnPropertyChanged(nameof(FontSize));
                // FontSizeScale and MarginSize are computed from the font size and have no
                // setters, so their change notices are raised here.
                OnPropertyChanged(nameof(FontSizeScale));
                OnPropertyChanged(nameof(MarginSize));
                // FontSizeChanged is raised after all PropertyChanged notices, so its handlers see
                // the updated derived values.
                OnFontSizeChanged(_fontSize);
            }
        }

        /// <summary>
        /// Gets or sets the current font size.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que setea o frena el tamaño de la fuente de la clase en el momento presente.
        /// </remarks>
        public double CurrentFontSize
        {
            get { return _currentFontSize; }
            set
            {
                // There is no equality check here, so every assignment raises PropertyChanged,
                // even with the same value.
                _currentFontSize = value;
                OnPropertyChanged(nameof(CurrentFontSize));
            }
        }

        /// <summary>
        /// Gets or sets the user maximum font size.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que setea o frena el tamaño de fuente máximo para el diseño de la ventana.
        /// </remarks>
        public double UserMaxFontSize
        {
            get { return _userMaxFontSize; }
            set
            {
                // This value is not clamped, and nothing in this class keeps FontSize at or below
                // it.
                _userMaxFontSize = value;
                OnPropertyChanged(nameof(UserMaxFontSize));
            }
        }

        /// <summary>
        /// Gets or sets the defaul font size.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que setea o frena el tamaño de fuente predeterminado.
        /// </remarks>
        public double DefaultFontSize
        {
            get { return _defaultFontSize; }
            set
            {
                _defaultFontSize = value;
                OnPropertyChanged(nameof(DefaultFontSize));
            }
        }

        /// <summary>
        /// Gets the font size margin.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que se cambia al valor del tamaño de fuente, acomodandolo al tamaño de los margenes.
        /// </remarks>
        public double MarginSize
        {
            get
            {
                // This is half the font size, so a font size of 14 gives a margin of 7.
                return _fontSize / 2;
            }
        }

        /// <summary>
        /// Gets or sets the current distance units.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que setea o frena la distancia de las unidades presentes.
        /// </remarks>
        public DistanceUnits CurrentUnits
        {
            get { return _currentUnits; }
            set
            {
                _currentUnits = value;
                OnPropertyChanged(nameof(CurrentUnits));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the font size is frozen.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que setea o frena el tamaño de fuente congelado.
        /// </remarks>
        public bool IsFontSizeFrozen
        {
            get { return _isFontSizeFrozen; }
            set
            {
                // Both notices are raised on every assignment, even one that leaves the flag
                // unchanged, and FontSizeStateChanged follows PropertyChanged.
                _isFontSizeFrozen = value;
                OnPropertyChanged(nameof(IsFontSizeFrozen));
                OnFontSizeStateChanged(_isFontSizeFrozen);
            }
        }

        /// <summary>
        /// Gets the font size scale.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que se cambia a la escala del tamaño de fuente, el cual redondea al más próximo entero.
        /// </remarks>
        public double FontSizeScale
        {
            get
            {
                // Rounding uses Math.Round's default midpoint-to-even rule. For example, 18/12 =
                // 1.5 gives 2, 30/12 = 2.5 also gives 2, and 15/12 = 1.25 gives 1. A
                // DefaultFontSize of 0 yields infinity or NaN. Only the FontSize setter raises a
                // change notice for this value; changing DefaultFontSize does not.
                return Math.Round(FontSize / DefaultFontSize);
            }
        }

        /// <summary>
        /// Gets o sets the flag to monitor if the main window is in Vertical position.
        /// </summary>
        /// <remarks>
        /// Atributo de la clase que monitorea si la ventana principal está en posición vertical.
        /// </remarks>
        public bool IsMainWindowVertical
        {
            get { return _isVerticalMainwindow; }
            set
            {
                // The value is stored without a PropertyChanged notice, so bindings to this
                // property do not see later changes.
                if (value == _isVerticalMainwindow)
                { return; }

                _isVerticalMainwindow = value;
            }
        }

        /// <summary>
        /// Gets the slider value changed command.
        /// </summary>
        /// <remarks>
        /// Método que toma los argumentos del evento predeterminado y los agrega en el contexto correspondiente.
        /// </remarks>
        public ICommand SliderValueChangedCommand { get; }

        /// <summary>
        /// Gets the reset font size command.
        /// </summary>
        /// <remarks>
        /// Método que resetea el tamaño de la fuente predeterminado.
        /// </remarks>
        public ICommand ResetFontSizeCommand { get; }
        #endregion Properties

        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// Event occurring when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value has changed.</param>
        /// <remarks>
        /// Método que alimenta el evento predeterminado sobre el cambio de las propiedades con el nombre de la propiedad cuyo valor cambió como parámetro. 
        /// </remarks>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged Implementation

        #region Methods

        private bool IsFontSizeEquals(double newValue)
        {
            return Math.Abs(_fontSize - newValue) < CommonSharedConstants.FontValueDifference;
        }

        private void HandleSliderValueChanged(RoutedPropertyChangedEventArgs<double> args)
        {
            // The slider only previews a size through CurrentFontSize, and FontSize changes when
            // SetUserFontSizeValue commits it. Near-equal values are skipped so the same size is
            // not announced repeatedly.
            if (args.NewValue.IsApproximatelyEqual(CurrentFontSize))
            {
                return;
            }

            CurrentFontSize = args.NewValue;
        }

        /// <summary>
        /// Sets the user font size value.
        /// </summary>
        /// <param name="defaultFontSize">Default font size value.</param>
        /// <remarks>
        /// Método para setear el valor del tamaño de fuente del usuario.
        /// </remarks>
        public void SetUserFontSizeValue(double defaultFontSize)
        {
            // This commits the previewed CurrentFontSize. The argument becomes DefaultFontSize,
            // not the font size.
            SetFontSizeValue(defaultFontSize);
        }

        /// <summary>
        /// Sets the font size value.
        /// </summary>
        /// <param name="defaultFontSize">Default font size value.</param>
        /// <remarks>
        /// Método para setear el valor del tamaño de fuente.
        /// </remarks>
        private void SetFontSizeValue(double defaultFontSize)
        {
            // The previewed size becomes both the font size and the new user maximum. FontSize is
            // set before DefaultFontSize, so FontSizeScale is announced while the old default is
            // still in place. If the preview is within FontValueDifference of FontSize, that
            // setter does nothing, but the maximum and the default are still updated.
            FontSize = _currentFontSize;
            UserMaxFontSize = _currentFontSize;
            DefaultFontSize = defaultFontSize;

            // The event carries the new default. A reset sends null instead, so listeners can tell
            // the two apart.
            OnDefaultFontSizeChanged(defaultFontSize);
        }

        /// <summary>
        /// Sets the default font size.
        /// </summary>
        /// <remarks>
        /// Método para setear el tamaño de fuente predeterminado.
        /// </remarks>
        private void SetDefaultFontSize()
        {
            // Unfreezing comes first, so FontSizeStateChanged fires before the limits are
            // restored. FontSize and CurrentFontSize are left unchanged, and only the maximum and
            // the default return to their constants.
            IsFontSizeFrozen = false;

            UserMaxFontSize = CommonSharedConstants.MaxFontSize;
            DefaultFontSize = CommonSharedConstants.DefaultFontSize;

            OnDefaultFontSizeChanged(null);
        }
        #endregion Methods
    }
}

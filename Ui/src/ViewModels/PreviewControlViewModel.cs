using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Shared;
using Shared.Models;
using Shared.Enumerations;
using Ui.Abstract;
using Ui.Constants;
using VisualizationControl;
using System.Windows.Threading;
using Ui.Core;
using Common.Helpers.Methods;
using Shared.Core;
using static Shared.Core.Logger;
using Ui.XmlConfiguration.Client;
using static VisualizationControl.ThemesManager;
using Common.EventArgs;
using static Shared.Models.PMID;
using ViewModelContracts;

namespace Ui.ViewModels
{
	/// <summary>
	/// View model behind the 3D preview. It turns ribbon and manipulator buttons into camera moves,
	/// stores display settings in the client settings and pushes them to the control, and reacts to
	/// server value updates through the CompositeID maps built below.
	/// </summary>
	public class PreviewControlViewModel : ViewModelBase, IControlsUpdatedEventSubscriber, INotificationSource
	{
		// Создаем событие
		public EventHandler<EventArgs<HashSet<CompositeID>>> ControlsUpdatedEventHandler { get; }

        // Создаем событие
        public event EventHandler<EventArgs<string>> NotificationSent;

		#region Fields

		private VisualizationControl.VisualizationUserControl _previewControl;
		private readonly PmControls _pmControls;

		/// <summary>
		/// True while the "Up" manipulator button is held. It is only stored and reported to
		/// bindings; nothing here reads it to drive the camera.
		/// </summary>
		private bool _btnUp3DState; // По умолчанию кнопка перемещения вверх в положении отпущена - "на взводе"

		/// <summary>
		/// Backing field for MoveModeSet. false means rotate mode, because RotateModeSet is defined
		/// as its inverse.
		/// </summary>
		private bool _moveModeSet; // Признак того, что режим перемещения установлен

		/// <summary>
		/// Set of IDs sent with the client-wide update event after a line is picked in the preview.
		/// It names which controls must refresh.
		/// </summary>
		private readonly HashSet<CompositeID> _updateControlValues;

		private readonly RenderingInitializedEventHandler _renderingInitialized;

		private readonly RenderingCompatibilityModeChangedEventHandler _renderingCompatibilityModeChanged;

		private ICommand _setCurrentItemFromClientCommand;
		private ICommand _setMoveModeCommand;
		private ICommand _setRotateModeCommand;
		private ICommand _up3DCommand;
		private ICommand _down3DCommand;
		private ICommand _left3DCommand;
		private ICommand _right3DCommand;
		private ICommand _reset3DCommand;
		private ICommand _reset3DRightCommand;
		private ICommand _reset3DForwardCommand;
		private ICommand _reset3DPerspectiveCommand;
		private ICommand _zoom3DInCommand;
		private ICommand _zoom3DOutCommand;
		private ICommand _visControlLoadedCommand;
		private ICommand _enableVisualizationCommand;

        #endregion

        /// <summary>
        /// Static, so one lock is shared by every instance. InitVisualization calls from any
        /// instance therefore run one at a time.
        /// </summary>
        private static readonly object LockViewModelVisualization;

        /// <summary>
        /// Maps a server value ID to the command run when that value changes. It is built once, and
        /// the factory throws if it is called again.
        /// </summary>
        private readonly Dictionary<CompositeID, ICommand> _commandControlWrk;

        /// <summary>
        /// Maps a server value ID to the property names to re-raise when that value changes. One ID
        /// may map to several names.
        /// </summary>
        private readonly Dictionary<CompositeID, string[]> _controlBindingList;

        private readonly Dictionary<CompositeID, ICommand> _commandControlModel;

		/// <summary>
		/// Shared state read here for the disabled flag, server-busy flag and loaded module.
		/// </summary>
		private readonly ClientVisualState _visualizationState;
		
		static PreviewControlViewModel()
		{
			LockViewModelVisualization = new object();
		}

		/// <summary>
		/// Feeds the visualization control from the given controls: model position, soft limits
		/// and the executed line; the 3-D buttons are registered for the keyboard shortcuts.
		/// </summary>
		public PreviewControlViewModel(PmControls pmControls, ClientVisualState visualizationState, KeyboardManager keyboardManager)
		{
			_pmControls = pmControls;
			_visualizationState = visualizationState;
			_updateControlValues = new HashSet<CompositeID> { LocalStringNumberId };
			_renderingInitialized = InitVisualization;
			_renderingCompatibilityModeChanged = OnCompatibilityModeChanged;
			_modelCommandChanged = new RelayCommand(SetCurrentPosition);
			_commandChanged = new RelayCommand(ProcessSoftLimits);
			_setStringNumberFromServer = new RelayCommand(ProcessGcodeProgram);
			_commandControlModel = CreateCommandModel();
			_commandControlWrk = CreateCommandWrk();
			_controlBindingList = CreateBindingList();
			ControlsUpdatedEventHandler = ViewModel_UpdateControlInsideClientEvent;
			keyboardManager.RegisterAllCommands(_commandControlModel);
		}
		
		#region View

		/// <summary>
		/// Команда установки текущей строки программы
		/// </summary>
		public ICommand SetCurrentItemFromClientCommand => _setCurrentItemFromClientCommand ?? (_setCurrentItemFromClientCommand = new RelayCommand<uint>(SetCurrentItemFromClient));

        /// <summary>
        /// Команда установки режима перемещения (через кнопку из лентыGui)
        /// </summary>
        public ICommand SetMoveModeCommand => _setMoveModeCommand ?? (_setMoveModeCommand = new RelayCommand(SetMoveMode));

        /// <summary>
        /// Does nothing until the preview control is loaded, so the mode cannot be switched before
        /// that.
        /// </summary>
        private void SetMoveMode()
        {
            if (_previewControl != null)
                MoveModeSet = true;
        }

        /// <summary>
        /// Команда установки режима вращения (через кнопку из лентыGui)
        /// </summary>
        public ICommand SetRotateModeCommand => _setRotateModeCommand ?? (_setRotateModeCommand = new RelayCommand(SetRotateMode));

        private void SetRotateMode()
        {
            if (_previewControl != null)
                RotateModeSet = true;
        }

        /// <summary>
        /// Команда на обработку движения в положительном по Z направлении
        /// </summary>
        public ICommand Up3DCommand => _up3DCommand ?? (_up3DCommand = new RelayCommand(Up3D));

        /// <summary>
        /// Mode decides the meaning: in move mode the camera pans along screen Y, otherwise it
        /// rotates about X. Pan and rotation use opposite signs for the same button.
        /// </summary>
        private void Up3D()
        {
	        if (_previewControl == null) return;
	        if (MoveModeSet)
                _previewControl.TranslateY(PMConstants.VisMoveDelta);
            else
                _previewControl.RotateX(-1 * PMConstants.VisRotDelta);
        }

        /// <summary>
        /// Команда на обработку движения в отрицательном по Z направлении
        /// </summary>
        public ICommand Down3DCommand => _down3DCommand ?? (_down3DCommand = new RelayCommand(Down3D));

        /// <summary>
        /// Mirrors Up3D, with both the pan and the rotation signs flipped.
        /// </summary>
        private void Down3D()
        {
	        if (_previewControl == null) return;
	        if (MoveModeSet)
                _previewControl.TranslateY(-PMConstants.VisMoveDelta);
            else
                _previewControl.RotateX(PMConstants.VisRotDelta);
        }

        /// <summary>
        /// Команда на обработку движения в положительном по X направлении
        /// </summary>
        public ICommand Left3DCommand => _left3DCommand ?? (_left3DCommand = new RelayCommand(Left3D));

        /// <summary>
        /// Move mode pans left along screen X; rotate mode turns about Y in the negative direction.
        /// </summary>
        private void Left3D()
        {
	        if (_previewControl == null) return;
	        if (MoveModeSet)
                _previewControl.TranslateX(-PMConstants.VisMoveDelta);
            else
                _previewControl.RotateY(-PMConstants.VisRotDelta);
        }

        /// <summary>
        /// Команда на обработку движения в отрицательном по X направлении
        /// </summary>
        public ICommand Right3DCommand => _right3DCommand ?? (_right3DCommand = new RelayCommand(Right3D));

        /// <summary>
        /// Mirrors Left3D, with the signs flipped.
        /// </summary>
        private void Right3D()
        {
	        if (_previewControl == null) return;
	        if (MoveModeSet)
                _previewControl.TranslateX(PMConstants.VisMoveDelta);
            else
                _previewControl.RotateY(PMConstants.VisRotDelta);
        }

        /// <summary>
        /// Команда на обработку сброса положения в изначальную
        /// </summary>
        public ICommand Reset3DCommand => _reset3DCommand ?? (_reset3DCommand = new RelayCommand(Reset3D));

        /// <summary>
        /// All reset commands do nothing while no preview control is loaded.
        /// </summary>
        private void Reset3D()
        {
            _previewControl?.ResetPosition();
        }

        /// <summary>
        /// Команда на обработку сброса положения в вид справа
        /// </summary>
        public ICommand Reset3DRightCommand => _reset3DRightCommand ?? (_reset3DRightCommand = new RelayCommand(Reset3DRight));

        private void Reset3DRight()
        {
            _previewControl?.ResetPositionRight();
        }

        /// <summary>
        /// Команда на обработку сброса положения в изометрию вид спереди
        /// </summary>
        public ICommand Reset3DForwardCommand => _reset3DForwardCommand ?? (_reset3DForwardCommand = new RelayCommand(Reset3DForward));

        private void Reset3DForward()
        {
            _previewControl?.ResetPositionForward();
        }

        /// <summary>
        /// Команда на обработку сброса положения в перспективу
        /// </summary>
        public ICommand Reset3DPerspectiveCommand => _reset3DPerspectiveCommand ?? (_reset3DPerspectiveCommand = new RelayCommand(Reset3DPerspective));

        private void Reset3DPerspective()
        {
            _previewControl?.ResetPositionPerspective();
        }

        /// <summary>
        /// /Команда на обработку перемещения в увеличенный
        /// </summary>
        public ICommand Zoom3DInCommand => _zoom3DInCommand ?? (_zoom3DInCommand = new RelayCommand(Zoom3DIn));

        /// <summary>
        /// In move mode this zooms. In rotate mode the same button rolls the view about Z instead.
        /// </summary>
        private void Zoom3DIn()
        {
            if (_previewControl == null) return;
            if (MoveModeSet)
                _previewControl.Zoom(PMConstants.VisZoomDelta);
            else
                _previewControl.RotateZ(-PMConstants.VisRotDelta);
        }

        /// <summary>
        /// /Команда на обработку движения в уменьшенный
        /// </summary>
        public ICommand Zoom3DOutCommand => _zoom3DOutCommand ?? (_zoom3DOutCommand = new RelayCommand(Zoom3DOut));

        /// <summary>
        /// Mirrors Zoom3DIn, with the signs flipped.
        /// </summary>
        private void Zoom3DOut()
        {
            if (_previewControl == null) return;
            if (MoveModeSet)
                _previewControl.Zoom(-PMConstants.VisZoomDelta);
            else
                _previewControl.RotateZ(PMConstants.VisRotDelta);
        }

        /// <summary>
        /// Режим совместимости
        /// </summary>
        public bool IsCompatibilityMode => _previewControl?.IsCompatibilityMode() ?? false;

        /// <summary>
        /// Команда обработки загрузки контрола визуализации
        /// </summary>
        public ICommand VisControlLoadedCommand => _visControlLoadedCommand ??
                                                       (_visControlLoadedCommand = new RelayCommand<VisualizationUserControl>(VisControlLoaded));

        /// <summary>
        /// The control passed from the view may be null. The null-conditional calls then skip
        /// subscription, and every command stays a no-op.
        /// </summary>
        private void VisControlLoaded(VisualizationUserControl previewControl)
        {
            _previewControl = previewControl;
            // Registers the control globally, so other parts of the client reach the same
            // instance.
            MainCore.Instance.VisualControl = _previewControl;
            _previewControl?.SubscribeRenderingInitialized(_renderingInitialized);
            _previewControl?.SubscribeCompatibilityModeChanged(_renderingCompatibilityModeChanged);
        }

        /// <summary>
        /// Force retained mode
        /// </summary>
        public bool ForcedRetainedMode
        {
            // Reads and writes the stored setting and notifies bindings. This property itself does
            // not call into the control.
            get => _pmControls.ClientSettings.Visual.ForcedRetainedMode;
            set
            {
	            _pmControls.ClientSettings.Visual.ForcedRetainedMode = value;
	            RaisePropertyChanged(() => ForcedRetainedMode);
            }
        }

        /// <summary>
        /// Changes to this flag raise no property notification.
        /// </summary>
        private bool _isVisualizationInitialized;

        /// <summary>
        /// Признак инициализированного контрола визуализации
        /// </summary>
        public bool IsVisualizationInitialized
        {
            get => _isVisualizationInitialized;
            private set => _isVisualizationInitialized = value;
        }

        /// <summary>
        /// Команда включения визуализации
        /// </summary>
        public ICommand EnableVisualizationCommand => _enableVisualizationCommand ?? (_enableVisualizationCommand = new RelayCommand(EnableVisualization));

        private void EnableVisualization()
        {
            // Clears the stored flag before the runtime state. SetVisualDisabled returns early if
            // the state is already false, and then no notification is sent.
            _pmControls.ClientSettings.Visual.DisableVisual = false;
            SetVisualDisabled(false);
        }

        /// <summary>
        /// Цвет фона контрола визуализации (Color)
        /// </summary>
        public Color BackgroundColor
        {
            // Every colour setter follows the same order: store the value, rebuild the whole theme
            // from all six stored colours, then notify.
            get => _pmControls.ClientSettings.Visual.BackgroundColor;
            set
            {
                _pmControls.ClientSettings.Visual.BackgroundColor = value;
                SetTheme(_pmControls.ClientSettings.Visual);
                RaisePropertyChanged(() => BackgroundColor);
                // The brush is derived from the colour, so it needs its own notification. A new
                // brush is created on each read.
                RaisePropertyChanged(() => BackgroundBindingColor);
            }
        }

        /// <summary>
        /// Цвет фона контрола визуализации (SolidColorBrush)
        /// </summary>
        public SolidColorBrush BackgroundBindingColor => new SolidColorBrush(BackgroundColor);

        /// <summary>
        /// Цвет GCode-программы в контроле визуализации (Color)
        /// </summary>
        public Color FeedColor
        {
            get => _pmControls.ClientSettings.Visual.FeedColor;
            set
            {
                _pmControls.ClientSettings.Visual.FeedColor = value;
                SetTheme(_pmControls.ClientSettings.Visual);
                RaisePropertyChanged(() => FeedColor);
                RaisePropertyChanged(() => ForegroundBindingColor);
            }
        }

        /// <summary>
        /// Цвет GCode-программы в контроле визуализации (SolidColorBrush)
        /// </summary>
        public SolidColorBrush ForegroundBindingColor => new SolidColorBrush(FeedColor);

        /// <summary>
        /// Цвет ускоренного перемещения по GCode-программе
        /// </summary>
        public Color RapidColor
        {
            get => _pmControls.ClientSettings.Visual.RapidColor;
            set
            {
                _pmControls.ClientSettings.Visual.RapidColor = value;
                SetTheme(_pmControls.ClientSettings.Visual);
                RaisePropertyChanged(() => RapidColor);
            }
        }

        /// <summary>
        /// Цвет позиции шпинделя при отработке GCode-программы
        /// </summary>
        public Color SpindleColor
        {
            get => _pmControls.ClientSettings.Visual.SpindleColor;
            set
            {
                _pmControls.ClientSettings.Visual.SpindleColor = value;
                SetTheme(_pmControls.ClientSettings.Visual);
                RaisePropertyChanged(() => SpindleColor);
            }
        }

        /// <summary>
        /// Цвет рамки безопасности
        /// </summary>
        public Color SoftLimitsColor
        {
            get => _pmControls.ClientSettings.Visual.SoftLimitsColor;
            set
            {
                _pmControls.ClientSettings.Visual.SoftLimitsColor = value;
                SetTheme(_pmControls.ClientSettings.Visual);
                RaisePropertyChanged(() => SoftLimitsColor);
            }
        }

        /// <summary>
        /// Цвет начала системы координат
        /// </summary>
        public Color StartPointColor
        {
            get => _pmControls.ClientSettings.Visual.StartPointColor;
            set
            {
                _pmControls.ClientSettings.Visual.StartPointColor = value;
                SetTheme(_pmControls.ClientSettings.Visual);
                RaisePropertyChanged(() => StartPointColor);
            }
        }

        /// <summary>
        /// Отображение сетки декартовой системы координат
        /// </summary>
        public bool IsGridVisible
        {
            get => _pmControls.ClientSettings.Visual.ShowGrid;
            set
            {
	            // The equality guard skips the push to the control and the notification when the
	            // value is unchanged. The other toggles below use the same guard.
	            if (_pmControls.ClientSettings.Visual.ShowGrid == value) return;
                _pmControls.ClientSettings.Visual.ShowGrid = value;
                SetShowNetLocal(value);
                RaisePropertyChanged(() => IsGridVisible);
            }
        }

        /// <summary>
        /// Отображение начальной точки системы координат
        /// </summary>
        public bool ShowStartPoint
        {
            get => _pmControls.ClientSettings.Visual.ShowStartPoint;
            set
            {
                if (_pmControls.ClientSettings.Visual.ShowStartPoint == value) return;
                _pmControls.ClientSettings.Visual.ShowStartPoint = value;
                SetShowStarPointLocal(value);
                RaisePropertyChanged(() => ShowStartPoint);
            }
        }

        /// <summary>
        /// Отображение перекрестья курсора мыши
        /// </summary>
        public bool IsCrosshairVisible
        {
            get => _pmControls.ClientSettings.Visual.ShowCrosshair;
            set
            {
                if (_pmControls.ClientSettings.Visual.ShowCrosshair == value) return;
                _pmControls.ClientSettings.Visual.ShowCrosshair = value;
                SetShowCrosshair(value);
                RaisePropertyChanged(() => IsCrosshairVisible);
            }
        }

        /// <summary>
        /// Режим "Показывать путь движения" при визуализации
        /// </summary>
        public bool FollowPathModeSet
        {
            get => _pmControls.ClientSettings.Visual.FollowPath;
            set
            {
                if (_pmControls.ClientSettings.Visual.FollowPath == value) return;
                _pmControls.ClientSettings.Visual.FollowPath = value;
                SetFollowPathLocal(value);
                RaisePropertyChanged(() => FollowPathModeSet);
            }
        }

        /// <summary>
        /// Качество визуализации модели GCode-программы, настраивается пользователем
        /// </summary>
        public VisualizationUserControl.VisualizationQuality VisualizationQuality
        {
            get => _pmControls.ClientSettings.Visual.VisualizationQuality;
            set
            {
                if (_pmControls.ClientSettings.Visual.VisualizationQuality != value)
                {
	                _pmControls.ClientSettings.Visual.VisualizationQuality = value;
                    SetVisualizationQuality(value);
                    RaisePropertyChanged(() => VisualizationQuality);
                }
            }
        }

        /// <summary>
        /// Выбранный режим работы - перемещение или вращение
        /// </summary>
        public bool MoveModeSet
        {
            get => _moveModeSet;
            set
            {
                // Property-changed is raised for both modes even when the value does not change.
                if (_moveModeSet != value)
                    _moveModeSet = value;
                RaisePropertyChanged(() => MoveModeSet);
                RaisePropertyChanged(() => RotateModeSet);
            }
        }

        /// <summary>
        /// Выбранный режим работы - перемещение или вращение
        /// </summary>
        public bool RotateModeSet
        {
            // Derived from MoveModeSet. Setting RotateModeSet to false therefore switches to move
            // mode.
            get => !MoveModeSet;
            set
            {
                MoveModeSet = !value;
                RaisePropertyChanged(() => MoveModeSet);
                RaisePropertyChanged(() => RotateModeSet);
            }
        }

        /// <summary>
        /// Признак того что нажата кнопка "Вверх" в контроле манипуляций
        /// </summary>
        public bool BtnUp3DState
        {
            get => _btnUp3DState;
            set
            {
                // Состояние истинно, если состояние кнопки "Вверх" = "нажата", иначе = "отпущена"
                _btnUp3DState = value;
                RaisePropertyChanged(() => BtnUp3DState);
            }
        }

        /// <summary>
        /// Признак того, что параметры оборудования выходят за рамки безопасности
        /// </summary>
        public bool AreSoftLimitsExceeded => _previewControl?.AreSoftLimitsExceeded() ?? false;

        #endregion View

        #region Model

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси X Минус
        /// </summary>
        public double SoftLimitXMinusWrk => _pmControls.GetValue(AxisSoftLimitXMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси X Плюс
        /// </summary>
        public double SoftLimitXPlusWrk => _pmControls.GetValue(AxisSoftLimitXPlusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси Y Минус
        /// </summary>
        public double SoftLimitYMinusWrk => _pmControls.GetValue(AxisSoftLimitYMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси Y Плюс
        /// </summary>
        public double SoftLimitYPlusWrk => _pmControls.GetValue(AxisSoftLimitYPlusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси Z Минус
        /// </summary>
        public double SoftLimitZMinusWrk => _pmControls.GetValue(AxisSoftLimitZMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси Z Плюс
        /// </summary>
        public double SoftLimitZPlusWrk => _pmControls.GetValue(AxisSoftLimitZPlusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси A Минус
        /// </summary>
        public double SoftLimitAMinusWrk => _pmControls.GetValue(AxisSoftLimitAMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси A Плюс
        /// </summary>
        public double SoftLimitAPlusWrk => _pmControls.GetValue(AxisSoftLimitAPlusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси B Минус
        /// </summary>
        public double SoftLimitBMinusWrk => _pmControls.GetValue(AxisSoftLimitBMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси B Плюс
        /// </summary>
        public double SoftLimitBPlusWrk => _pmControls.GetValue(AxisSoftLimitBPlusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси C Минус
        /// </summary>
        public double SoftLimitCMinusWrk => _pmControls.GetValue(AxisSoftLimitCMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси C Плюс
        /// </summary>
        public double SoftLimitCPlusWrk => _pmControls.GetValue(AxisSoftLimitCPlusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси U Минус
        /// </summary>
        public double SoftLimitUMinusWrk => _pmControls.GetValue(AxisSoftLimitUMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси U Плюс
        /// </summary>
        public double SoftLimitUPlusWrk => _pmControls.GetValue(AxisSoftLimitUPlusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси V Минус
        /// </summary>
        public double SoftLimitVMinusWrk => _pmControls.GetValue(AxisSoftLimitVMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси V Плюс
        /// </summary>
        public double SoftLimitVPlusWrk => _pmControls.GetValue(AxisSoftLimitVPlusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси W Минус
        /// </summary>
        public double SoftLimitWMinusWrk => _pmControls.GetValue(AxisSoftLimitWMinusWrkId);

        /// <summary>
        /// Значение для привязки к границе перемещения контроллера по оси W Плюс
        /// </summary>
        public double SoftLimitWPlusWrk => _pmControls.GetValue(AxisSoftLimitWPlusWrkId);

        /// <summary>
        /// Размер шага по оси Z ( из GCode-программы )
        /// </summary>
        public double GCodeDzValProp => _pmControls.GetValue(GcodeDzVal);

        /// <summary>
        /// Размер шага по оси Y ( из GCode-программы )
        /// </summary>
        public double GCodeDyValPop => _pmControls.GetValue(GcodeDyVal);

        /// <summary>
        /// Размер шага по оси X ( из GCode-программы )
        /// </summary>
        public double GCodeDxValProp => _pmControls.GetValue(GcodeDxVal);

        #endregion Model

        #region Закрытые методы

        /// <summary>
        /// Устанавливает текущую строку из компонента клиента
        /// </summary>
        private void SetCurrentItemFromClient(uint itemId)
        {
	        // The control call is skipped while the preview is not loaded.
	        Logger.LogMessage($"Can't set item {itemId} from client. Preview control is not loaded", Level.Info, "");
            _previewControl?.SetCurrentItem(itemId);
        }

        // -----------------------------------------------------
        /// <summary>
        /// Обработать полученную от Парсера программу
        /// </summary>
        private void ProcessGcodeProgram()
        {
            // The line number arrives as int and is cast to uint. A negative value wraps: for
            // example, -1 becomes 4294967295.
            var itemId = (uint)_pmControls.GetValue(CurStringNumberId);
            _previewControl?.SetCurrentItem(itemId);
        }

        // -----------------------------------------------------
        /// <summary>
        /// Обработать полученные  параметры границы перемещения контроллера
        /// </summary>
        private void ProcessSoftLimits()
        {
            // When the soft-limits button is inactive, the limits are hidden and none of the limit
            // values are read.
            if (!_pmControls.IsActive(BtnSoftLimitsId))
            {
	            _previewControl?.SetLimitsDisabled();
                return;
            }
            // Values are ordered as minus/plus pairs per axis: X, Y, Z, A, B, C, U, V, W. Index 2k
            // is the minus limit of axis k, and 2k+1 is the plus limit.
            var limits = new[]
            {
                (float) SoftLimitXMinusWrk, (float) SoftLimitXPlusWrk,
                (float) SoftLimitYMinusWrk, (float) SoftLimitYPlusWrk,
                (float) SoftLimitZMinusWrk, (float) SoftLimitZPlusWrk,
                (float) SoftLimitAMinusWrk, (float) SoftLimitAPlusWrk,
                (float) SoftLimitBMinusWrk, (float) SoftLimitBPlusWrk,
                (float) SoftLimitCMinusWrk, (float) SoftLimitCPlusWrk,
                (float) SoftLimitUMinusWrk, (float) SoftLimitUPlusWrk,
                (float) SoftLimitVMinusWrk, (float) SoftLimitVPlusWrk,
                (float) SoftLimitWMinusWrk, (float) SoftLimitWPlusWrk
            };

            Logger.LogMessage(
	            string.Format("Soft limits X-: {0}, X+: {1}, Y-: {2}, Y+: {3}, Z-: {4}, Z+: {5}; ", limits[0], limits[1], limits[2], limits[3], limits[4], limits[5]) +
	            string.Format("A-: {0}, A+: {1}, B-: {2}, B+: {3}, C-: {4}, C+: {5}; ", limits[6], limits[7], limits[8], limits[9], limits[10], limits[11]) +
	            string.Format("U-: {0}, U+: {1}, V-: {2}, V+: {3}, W-: {4}, W+: {5}", limits[12], limits[13], limits[14], limits[15], limits[16], limits[17]),
	            Level.Info, nameof(PreviewControlViewModel));

	        // Only indices 0–5 (X, Y, Z) reach the control. The other axes are only logged.
	        _previewControl?.SetCurrentLimits(limits[0], limits[1], limits[2], limits[3], limits[4], limits[5]);
        }

        #endregion Закрытые методы

        #region Методы для Bindings

        /// <summary>
        /// Получить связь CompositeId - имена свойств в WPF для привязки
        /// </summary>
        /// <returns></returns>
        private Dictionary<CompositeID, ICommand> CreateCommandModel()
        {
	        // The factory throws if the map already exists, so it can run only while the field is
	        // still unset.
	        if (_commandControlModel != null)
		        throw new System.InvalidOperationException(string.Format(Resources.Processing_was_alreadyCreated, nameof(_commandControlModel)));

	        return new Dictionary<CompositeID, ICommand>
	        {
		        { PMID.BtnSetMoveModeId, SetMoveModeCommand },
		        { PMID.BtnSetRotateModeId, SetRotateModeCommand },
		        { BtnUp3DId, Up3DCommand },
		        { BtnDown3DId, Down3DCommand },
		        { BtnLeft3DId, Left3DCommand },
		        { BtnRight3DId, Right3DCommand },
		        { BtnReset3DId, Reset3DCommand },
		        { BtnReset3DRightId, Reset3DRightCommand },
		        { BtnReset3DForwardId, Reset3DForwardCommand },
		        { BtnReset3DPerspectiveId, Reset3DPerspectiveCommand },
		        { BtnZoom3DInId, Zoom3DInCommand },
		        { BtnZoom3DOutId, Zoom3DOutCommand }
	        };
        }
        
        /// <summary>
        /// Команда события Changed
        /// </summary>
        private readonly ICommand _modelCommandChanged;

        /// <summary>
        /// Получить связь CompositeId - Действие для контролов
        /// </summary>
        /// <returns></returns>
        private Dictionary<CompositeID, ICommand> CreateCommandWrk()
        {
	        if (_commandControlWrk != null)
		        throw new System.InvalidOperationException(string.Format(Resources.Processing_was_alreadyCreated, nameof(_commandControlWrk)));

	        // Only X/Y/Z positions, X/Y/Z limits and the soft-limits button trigger reprocessing.
	        // The A–W limits are refreshed only through property bindings.
	        return new Dictionary<CompositeID, ICommand>
	        {
		        { ModelAxisXId, _modelCommandChanged },
		        { ModelAxisYId, _modelCommandChanged },
		        { ModelAxisZId, _modelCommandChanged },
		        { AxisSoftLimitXMinusWrkId, _commandChanged },
		        { AxisSoftLimitXPlusWrkId, _commandChanged },
		        { AxisSoftLimitYMinusWrkId, _commandChanged },
		        { AxisSoftLimitYPlusWrkId, _commandChanged },
		        { AxisSoftLimitZMinusWrkId, _commandChanged },
		        { AxisSoftLimitZPlusWrkId, _commandChanged },
		        { BtnSoftLimitsId, _commandChanged },
		        { CurStringNumberId, _setStringNumberFromServer },
	        };
        }

        /// <summary>
        /// Команда события Changed
        /// </summary>
        private readonly ICommand _commandChanged;

        /// <summary>
        /// Команда события Changed для присвоения номера обрабабатываемой строки из ПМ-Сервера
        /// </summary>
        private readonly ICommand _setStringNumberFromServer;
        /// <summary>
        /// Получить связь CompositeId - имена свойств в WPF для привязки
        /// </summary>
        /// <returns></returns>
        private Dictionary<CompositeID, string[]> CreateBindingList()
        {
            // Same one-time guard as the command factories.
            if (_controlBindingList != null)
                throw new System.InvalidOperationException(string.Format(Resources.Processing_was_alreadyCreated, nameof(_controlBindingList)));
            var result = new Dictionary<CompositeID, string[]>();
            result.Add(AxisSoftLimitXMinusWrkId, new[] { nameof(SoftLimitXMinusWrk) });
            result.Add(AxisSoftLimitXPlusWrkId, new[] { nameof(SoftLimitXPlusWrk) });
            result.Add(AxisSoftLimitYMinusWrkId, new[] { nameof(SoftLimitYMinusWrk) });
            result.Add(AxisSoftLimitYPlusWrkId, new[] { nameof(SoftLimitYPlusWrk) });
            result.Add(AxisSoftLimitZMinusWrkId, new[] { nameof(SoftLimitZMinusWrk) });
            result.Add(AxisSoftLimitZPlusWrkId, new[] { nameof(SoftLimitZPlusWrk) });
            result.Add(AxisSoftLimitAMinusWrkId, new[] { nameof(SoftLimitAMinusWrk) });
            result.Add(AxisSoftLimitAPlusWrkId, new[] { nameof(SoftLimitAPlusWrk) });
            result.Add(AxisSoftLimitBMinusWrkId, new[] { nameof(SoftLimitBMinusWrk) });
            result.Add(AxisSoftLimitBPlusWrkId, new[] { nameof(SoftLimitBPlusWrk) });
            result.Add(AxisSoftLimitCMinusWrkId, new[] { nameof(SoftLimitCMinusWrk) });
            result.Add(AxisSoftLimitCPlusWrkId, new[] { nameof(SoftLimitCPlusWrk) });
            result.Add(AxisSoftLimitUMinusWrkId, new[] { nameof(SoftLimitUMinusWrk) });
            result.Add(AxisSoftLimitUPlusWrkId, new[] { nameof(SoftLimitUPlusWrk) });
            result.Add(AxisSoftLimitVMinusWrkId, new[] { nameof(SoftLimitVMinusWrk) });
            result.Add(AxisSoftLimitVPlusWrkId, new[] { nameof(SoftLimitVPlusWrk) });
            result.Add(AxisSoftLimitWMinusWrkId, new[] { nameof(SoftLimitWMinusWrk) });
            result.Add(AxisSoftLimitWPlusWrkId, new[] { nameof(SoftLimitWPlusWrk) });

            return result;
        }

        /// <summary>
        /// Обработать событие "Контрол обновлён"
        /// </summary>
        private void ViewModel_UpdateControlInsideClientEvent(object sender, EventArgs<HashSet<CompositeID>> e)
        {
            // Checks membership in the changed-ID set for each known key, so IDs this view model
            // does not know are ignored.
            foreach (var compositeId in _controlBindingList.Keys)
            {
                if (e.Data.Contains(compositeId))
                {
                    // Здесь ассоциация идет не один к одному, так как контроллеру можно задать разное поведение, выбрав другой тип в свойстве ControlType
                    // Расставляем в соответствии с ассоциацией все поля, которые нужно перерисовать для текущего CompositeId
                    for (var i = 0; i < _controlBindingList[compositeId].Length; i++)
                    {
                        RaisePropertyChanged(_controlBindingList[compositeId][i]);
                    }
                }
            }

            // Выполняем команды, измененных значений
            foreach (var controlId in _commandControlWrk.Keys)
            {
                // Commands receive a null parameter. Any ID in the changed set that maps to a
                // command runs it once per event.
                if (e.Data.Contains(controlId))
                    _commandControlWrk[controlId].Execute(null);
            }
            // The G-code step values are not in the binding map, so they are raised here one by
            // one.
            if (e.Data.Contains(GcodeDzVal))
            {
                RaisePropertyChanged(nameof(GCodeDzValProp));
            }
            if (e.Data.Contains(GcodeDyVal))
            {
                RaisePropertyChanged(nameof(GCodeDyValPop));
            }
            if (e.Data.Contains(GcodeDxVal))
            {
                RaisePropertyChanged(nameof(GCodeDxValProp));
            }
        }

        #endregion

        #region Команды
        /// <summary>
        /// Инициализировать визуализацию: подписаться на события контрола и применить настройки
        /// </summary>
        private void InitVisualization()
        {
            // The check of IsVisualizationInitialized and setting it to true happen under one
            // lock, so the setup runs once even with concurrent calls.
            lock (LockViewModelVisualization)
            {
                // A missing control clears the flag, so a later call with a loaded control
                // initializes again.
                if (_previewControl == null)
                {
                    IsVisualizationInitialized = false;
                    return;
                }
                if (IsVisualizationInitialized) return;

                // Removing each handler before adding it keeps exactly one subscription if this
                // setup runs again.
                _previewControl.RenderingFollowPathChanged -= ViewModel_RenderingFollowPathChanged;
                _previewControl.RenderingFollowPathChanged += ViewModel_RenderingFollowPathChanged;
                _previewControl.RenderingItemSelected -= RenderingItemSelected;
                _previewControl.RenderingItemSelected += RenderingItemSelected;
                _previewControl.RenderingDataLoaded -= previewControl_RenderingDataLoaded;
                _previewControl.RenderingDataLoaded += previewControl_RenderingDataLoaded;

                // Stored settings are pushed first. Position and limits follow, so the preview
                // shows current server values.
                SetTheme(_pmControls.ClientSettings.Visual);
                SetSurfaceMode(_pmControls.ClientSettings.Visual.SetSurfaceMode);
                SetShowNetLocal(_pmControls.ClientSettings.Visual.ShowGrid);
                SetShowStarPointLocal(_pmControls.ClientSettings.Visual.ShowStartPoint);
                SetShowCrosshair(_pmControls.ClientSettings.Visual.ShowCrosshair);
                SetFollowPathLocal(_pmControls.ClientSettings.Visual.FollowPath);
                SetPlasmaModeLocal();
                // Also resends the current program line, through ProcessGcodeProgram.
                SetCurrentPosition();

                // Инициализируются все свойства границ перемещения оборудования последним значением, установленным на сервере
                ProcessSoftLimits();
                SetItemSelectionEnabledLocal(_pmControls.ClientSettings.Visual.ItemSelectionEnabled);

                // The "initialized" notification is suppressed while visualization is disabled.
                // IsVisualizationInitialized is still set.
                if (!_visualizationState.VisualDisabled)
                    Common.Helpers.Methods.ExtensionMethods.Raise(NotificationSent, this, new EventArgs<string>(Resources.Visualization_Initialized_Message));

                IsVisualizationInitialized = true;
            }
        }

        /// <summary>
        /// Обработать загрузку данных визуализации
        /// </summary>
        private void previewControl_RenderingDataLoaded(Stream stream)
        {
            Logger.LogMessage(Resources.Visualization_RenderingDataLoadedMessage, Level.Info, "");
            // When new rendering data arrives, the current program line is re-applied to it.
            ProcessGcodeProgram();
        }

        /// <summary>
        /// Если в визуализации поменяли состояние Follow path - меняем его и в козвм-модели
        /// </summary>
        /// <param name="isFollowPathModeSet"></param>
        private void ViewModel_RenderingFollowPathChanged(bool isFollowPathModeSet)
        {
            // Goes through the property, so the stored setting, the control and the bindings stay
            // in step. The equality guard stops the value from echoing back.
            FollowPathModeSet = isFollowPathModeSet;
        }

        /// <summary>
        /// Если в визуализации выбрали строку - меняем LocalStringNumberId
        /// </summary>
        /// <param name="selectedIndex">>Строка для выделения</param>
        private void RenderingItemSelected(uint selectedIndex)
        {
            // Selections made while the server is busy are ignored.
            if (!_visualizationState.ServerIsBusy)
            {
                // The stored line number is the selected index plus one. For example, index 0 is
                // stored as 1.
                _pmControls.SetValue(LocalStringNumberId, selectedIndex + 1);
                // Broadcasts the update to the whole client with the prepared ID set.
                MainCore.Instance.UpdateControlInsideClientEventHandler(this, new EventArgs<HashSet<CompositeID>>(_updateControlValues));
            }
        }
        #endregion

        #region Методы для визуализации

        /// <summary>
        /// По переданному качеству визуализации, устанавливает его в контроле
        /// </summary>
        /// <param name="visualizationQuality">Качество визуализации</param>
        private void SetVisualizationQuality(VisualizationUserControl.VisualizationQuality visualizationQuality)
        {
	        Logger.LogMessage($"Can't set Visualization Qualit {visualizationQuality.ToString()}. Preview control is not loaded", Level.Error, "");
            _previewControl?.SetVisualizationQuality(visualizationQuality);
        }

        /// <summary>
        /// Загружает и применяет тему
        /// </summary>
        private void SetTheme(VisualSettings visualItem)
        {
	        Logger.LogMessage($"Can't set theme. Preview control is not loaded", Level.Info, "");
            // Builds the theme from all six colours at once, so one colour change still re-applies
            // the full set.
            _previewControl?.ApplyTheme(new Theme(visualItem.BackgroundColor, visualItem.FeedColor, visualItem.RapidColor, visualItem.SpindleColor, visualItem.SoftLimitsColor, visualItem.StartPointColor));
        }
        
        /// <summary>
        /// Возможность использовать сетевую модель в визуализации
        /// </summary>
        /// <param name="surfaceModeSet"></param>
        private void SetSurfaceMode(bool surfaceModeSet)
        {
            Logger.LogMessage($"Set surface mode {surfaceModeSet}", Level.Info, "");
            // true lets the net surface show (Auto); false forces it off.
            _previewControl?.SetSurfaceMode(surfaceModeSet ? SurfaceMode.Auto : SurfaceMode.ForceDisabled);
        }

        /// <summary>
        /// Устанавливает режим отображения сетки декартовой системы координат
        /// </summary>
        private void SetShowNetLocal(bool showNet)
        {
	        Logger.LogMessage($"Can't set Show Net. Preview control is not loaded", Level.Info, "");
            _previewControl?.SetShowNet(showNet);
        }

        /// <summary>
        /// Устанавливает отображение начального положения системы координат
        /// </summary>
        private void SetShowStarPointLocal(bool showStartPoint)
        {
	        Logger.LogMessage($"Can't set  Show StartPoint. Preview control is not loaded", Level.Info, "");
            _previewControl?.SetShowStarPoint(showStartPoint);
        }

        /// <summary>
        /// Устанавливает отображение перекрестья курсора мыши
        /// </summary>
        private void SetShowCrosshair(bool showCrosshair)
        {
	        Logger.LogMessage($"Can't set Show Crosshair. Preview control is not loaded", Level.Info, "");
            _previewControl?.SetShowCrosshair(showCrosshair);
        }

        /// <summary>
        /// Установить режим плазмореза при визуализации
        /// </summary>
        private void SetPlasmaModeLocal()
		{
			Logger.LogMessage($"If connected host {_visualizationState.LoadedModule} is HgPlasmaCutter, set PlasmMode as True", Level.Info, "");
            // Plasma mode is only ever switched on here; nothing in this method turns it off.
            if (_visualizationState.LoadedModule.HasFlag(ModuleType.Plasma) ||
                _visualizationState.LoadedModule.HasFlag(ModuleType.Plasma6Axis))
			{
				_previewControl?.SetPlasmaMode(true);
			}      
		}

        /// <summary>
        /// Устанваливает в визуализации режим отображения следа прохождения инструмента
        /// </summary>
        /// <param name="followPathMode">Режим отображения прохождения пути</param>
        private void SetFollowPathLocal(bool followPathMode)
        {
	        Logger.LogMessage($"Can't set FolowPathMode. Preview control is not loaded", Level.Info, "");
            _previewControl?.SetFollowPath(followPathMode);
        }

        /// <summary>
        /// Установить положения контроллера по осям
        /// </summary>
        private void SetCurrentPosition()
        {
            // Positions are narrowed from double to float for the control. Float keeps about seven
            // significant digits.
            var x = (float) _pmControls.GetValue(ModelAxisXId);
            var y = (float) _pmControls.GetValue(ModelAxisYId);
            var z = (float) _pmControls.GetValue(ModelAxisZId);
            _previewControl?.SetCurrentCoordinates(x, y, z);
            ProcessGcodeProgram();
        }

        /// <summary>
        /// Разрешает или запрещает выбор строки в визуализации
        /// </summary>
        private void SetItemSelectionEnabledLocal(bool itemSelectionEnabled)
        {
            _previewControl?.SetItemSelectionEnabled(itemSelectionEnabled);
        }

        /// <summary>
        /// Устанавливает признак запрета визуализации
        /// </summary>
        private void SetVisualDisabled(bool visualDisabled)
        {
            // Runs only on a real change, so a load is not cancelled twice and the notification is
            // not repeated.
            if (_visualizationState.VisualDisabled == visualDisabled) return;
            _visualizationState.VisualDisabled = visualDisabled;
            // Disabling cancels any model load in progress. Enabling announces that visualization
            // is ready.
            if (_visualizationState.VisualDisabled)
                _previewControl?.CancelLoadModel();
            else
                Common.Helpers.Methods.ExtensionMethods.Raise(NotificationSent, this, new EventArgs<string>(Resources.Visualization_Initialized_Message));
        }

        /// <summary>
        /// Оповещает об изменении всех настроек отображения
        /// </summary>
        private void RaiseVisualPropertiesChanged()
        {
            RaisePropertyChanged(() => BackgroundColor);
            RaisePropertyChanged(() => BackgroundBindingColor);
            RaisePropertyChanged(() => ForegroundBindingColor);
            RaisePropertyChanged(() => IsGridVisible);
            RaisePropertyChanged(() => IsCrosshairVisible);
            RaisePropertyChanged(() => SoftLimitsColor);
            RaisePropertyChanged(() => RapidColor);
            RaisePropertyChanged(() => FeedColor);
            RaisePropertyChanged(() => SpindleColor);
            RaisePropertyChanged(() => StartPointColor);
            RaisePropertyChanged(() => ShowStartPoint);
        }

        /// <summary>
        /// Оповещает об изменении режима совместимости
        /// </summary>
        private void OnCompatibilityModeChanged()
        {
            RaisePropertyChanged(() => IsCompatibilityMode);
        }
        #endregion Методы для визуализации

        /// <summary>
        /// Применяет настройки отображения к визуализации
        /// </summary>
        internal void ApplyVisualSettings(VisualSettings visualItem)
        {
            // The disabled state is applied first. While disabled, the remaining settings are not
            // pushed and no property notifications are raised.
            SetVisualDisabled(visualItem.DisableVisual);
            if (_visualizationState.VisualDisabled)
                return;
            SetSurfaceMode(visualItem.SetSurfaceMode);
            SetShowNetLocal(visualItem.ShowGrid);
            SetShowStarPointLocal(visualItem.ShowStartPoint);
            SetShowCrosshair(visualItem.ShowCrosshair);
            SetFollowPathLocal(visualItem.FollowPath);
            SetVisualizationQuality(visualItem.VisualizationQuality);
            SetItemSelectionEnabledLocal(visualItem.ItemSelectionEnabled);
            SetTheme(visualItem);
            // Notifies bindings after the control is updated, so the settings UI shows the values
            // just applied.
            RaiseVisualPropertiesChanged();
        }

        /// <summary>
        /// Log and notification texts of the preview.
        /// </summary>
        private static class Resources
        {
            public const string Processing_was_alreadyCreated = "{0} has already been created";

            public const string Visualization_Initialized_Message = "Visualization is ready";

            public const string Visualization_RenderingDataLoadedMessage = "Visualization data loaded";
        }
    }
}

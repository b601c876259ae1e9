using System;

namespace Ui.Enumerations
{
    /// <summary>
    /// Флаги для определении видимости UserControl
    /// </summary>
    [Flags]
    public enum UserControlVisibility : long
    {
        /// <summary>
        /// Zero sets no bit. Enum.HasFlag(None) is true for any value, so test for an empty mask
        /// with equality.
        /// </summary>
        None = 0,

        /// <summary>
        /// Левая панель
        /// </summary>
        LeftPanel = 0x00_0000_0001,

        /// <summary>
        /// Правая панель
        /// </summary>
        RightPanel = 0x00_0000_0002,

        /// <summary>
        /// Верхняя панель
        /// </summary>
        TopPanel = 0x00_0000_0004,

        /// <summary>
        /// Нижняя панель
        /// </summary>
        BottomPanel = 0x00_0000_0008,

        /// <summary>
        /// Элементы G-кода
        /// </summary>
        GCode = 0x00_0000_0010,

        /// <summary>
        /// Элементы осей
        /// </summary>
        Axes = 0x00_0000_0020,

        /// <summary>
        /// Панель ручного перемещения осей
        /// </summary>
        Jogging = 0x00_0000_0040,

        /// <summary>
        /// Элементы управление максимальной скоростью подачи
        /// </summary>
        FeedRate = 0x00_0000_0080,

        /// <summary>
        /// Элементы управления максимальной скоростью перемещения
        /// </summary>
        RapidRate = 0x00_0000_0100,

        /// <summary>
        /// Панель подпрограмм ручного измерения
        /// </summary>
        Probing = 0x00_0000_0200,

        /// <summary>
        /// Элементы управления шпинделя
        /// </summary>
        Spindle = 0x00_0000_0400,

        /// <summary>
        /// Сведения об инструменте
        /// </summary>
        ToolInfo = 0x00_0000_0800,

        /// <summary>
        /// Управляющая программа
        /// </summary>
        Program = 0x00_0000_1000,

        /// <summary>
        /// Окно предпросмотра
        /// </summary>
        Preview = 0x00_0000_2000,

        /// <summary>
        /// Зона интегрированной диагностики контроллера (общая)
        /// </summary>
        DiagGeneral = 0x00_0000_4000,

        /// <summary>
        /// Зона диагностики координат
        /// </summary>
        DiagCoord = 0x00_0000_8000,

        /// <summary>
        /// Зона диагностики контроллера цифровых входов
        /// </summary>
        DiagInputs = 0x00_0001_0000,

        /// <summary>
        /// Зона диагностики контроллера цифровых выходов
        /// </summary>
        DiagOutputs = 0x00_0002_0000,

        /// <summary>
        /// Зона диагностики управления приводами осей
        /// </summary>
        DiagMotors = 0x00_0004_0000,

        /// <summary>
        /// Зона диагностики входов микросхем мультиплексоров входов
        /// </summary>
        DiagMuxInputs = 0x00_0008_0000,

        /// <summary>
        /// Зона диагностики выходов микросхем мультиплексоров выходов
        /// </summary>
        DiagMuxOutputs = 0x00_0010_0000,

        /// <summary>
        /// Панель управления сценариями подпрограмм
        /// </summary>
        WorkflowControl = 0x00_0020_0000,

        /// <summary>
        /// Панель управления определением высоты факела
        /// </summary>
        ArcVoltageControl = 0x00_0040_0000,

        /// <summary>
        /// Панель управления пресетами
        /// </summary>
        PresetControl = 0x00_0080_0000,

        /// <summary>
        /// Элементы управления подогревом
        /// </summary>
        Preheat = 0x00_0100_0000,

        /// <summary>
        /// Элементы управления задержками в шаблоне прогрева
        /// </summary>
        PreheatDealys = 0x00_0200_0000,

        /// <summary>
        /// Элементы управления разрезкой материала
        /// </summary>
        Cutting = 0x00_0400_0000,

        /// <summary>
        /// Элементы управления задержками в шаблоне резки
        /// </summary>
        CuttingDelays = 0x00_0800_0000,

        /// <summary>
        /// Окно диагностики сообщений с сервера
        /// </summary>
        ServerMessage = 0x00_1000_0000,

        /// <summary>
        /// Панель подпрограмм измерения с увеличенной до двух колонок шириной
        /// </summary>
        LeftPanelTwoColumns = 0x00_2000_0000,

        /// <summary>
        /// Панель подпрограмм измерения с увеличенной до двух колонок шириной
        /// </summary>
        RightPanelTwoColumns = 0x00_4000_0000,

        /// <summary>
        /// Панеля управления пользовательскими макросами
        /// </summary>
        UserMacroPanel = 0x00_0000_0001 << 31,

        /// <summary>
        /// These four reuse the lowest four bits. SquareWorkpiece has the same value as LeftPanel,
        /// RoundWorkpiece as RightPanel, SquareHole as TopPanel and RoundHole as BottomPanel. A
        /// mask with LeftPanel set therefore also passes a SquareWorkpiece test, and ToString may
        /// print either name. Read these bits as probing shapes only where the mask is known to
        /// hold them.
        /// </summary>
        SquareWorkpiece = 0x00_0000_0001,

        /// <summary>
        /// Equal to RightPanel, 0x2.
        /// </summary>
        RoundWorkpiece = 0x00_0000_0002,

        /// <summary>
        /// Equal to TopPanel, 0x4.
        /// </summary>
        SquareHole = 0x00_0000_0004,

        /// <summary>
        /// Equal to BottomPanel, 0x8. The four shapes together make 0xF, the same as all four
        /// panels.
        /// </summary>
        RoundHole = 0x00_0000_0008
    }
}

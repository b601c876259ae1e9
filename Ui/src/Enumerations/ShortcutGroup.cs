using System;

namespace Ui.Enumerations
{
    /// <summary>
    /// Группы, к которым относятся горячие клавиши
    /// </summary>
    [Flags]
    public enum ShortcutGroup : uint
    {
        /// <summary>
        /// Не определена
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Станок
        /// </summary>
        Machine = 0x01,

        /// <summary>
        /// Файл
        /// </summary>
        File = 0x02,

        /// <summary>
        /// G-код
        /// </summary>
        GCode = 0x04,

        /// <summary>
        /// Осевые движения
        /// </summary>
        Axis = 0x08,

        /// <summary>
        /// Окно предпросмотра
        /// </summary>
        Preview = 0x10,

        /// <summary>
        /// Ручное перемещение осей
        /// </summary>
        Jogging = 0x20,

        /// <summary>
        /// Скорость подачи при обработке
        /// </summary>
        FeedRate = 0x40,

        /// <summary>
        /// Скорость ускоренного позиционирования
        /// </summary>
        RapidRate = 0x80,

        /// <summary>
        /// Шпиндель
        /// </summary>
        Spindle = 0x100,

        /// <summary>
        /// Подпрограмма автоматического измерения
        /// </summary>
        Probing = 0x200,

        /// <summary>
        /// Подпрограмма резки плазмой
        /// </summary>
        PlasmaWorkflow = 0x400,

        /// <summary>
        /// Подпрограмма резки кислородом
        /// </summary>
        OxyfuelWorkflow = 0x800,

        /// <summary>
        /// Выполнения макроса
        /// </summary>
        Macro = 0x1000
    }
}

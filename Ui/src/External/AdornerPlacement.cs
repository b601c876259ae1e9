namespace Ui.External
{
    /// <summary>
    /// Предоставляет перечень методов определения положения
    /// для AdornerDecorator
    /// </summary>
    public enum AdornerPlacement
    {
        /// <summary>
        /// Указывает что декоратор будет позиционирован внутри символа
        /// </summary>
        Inside,

        /// <summary>
        /// Указывает что декоратор будет позиционирован снаружи символа
        /// </summary>
        Outside
    }
}

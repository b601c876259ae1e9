namespace Common.Constants
{
    /// <summary>
    /// Помощник для сравнения чисел
    /// </summary>
    public enum ComparisonRanges
    {
        /// <summary>
        /// Неопределённый помощник
        /// </summary>
        NotDefined,

        /// <summary>
        /// Ненулевое число
        /// </summary>
        NonZero,

        /// <summary>
        /// Число должно быть положительным
        /// </summary>
        MustBePositive,

        /// <summary>
        /// Число должно быть отрицательным
        /// </summary>
        MustBeNegative,

        /// <summary>
        /// Число должно быть положительным или ноль
        /// </summary>
        MustBePositiveOrEmpty,

        /// <summary>
        /// Число должно быть отрицательным или ноль
        /// </summary>
        MustBeNegativeOrEmpty,

        /// <summary>
        /// Число должно быть ноль
        /// </summary>
        MustBeEmpty
    }
}

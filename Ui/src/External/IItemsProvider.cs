using System.Collections.Generic;

namespace Ui.External
{
    /// <summary>
    /// Определяет необходимые для заполнения методы
    /// в <see cref="VirtualizingObservableCollection{T}"/>
    /// </summary>
    public interface IItemsProvider<T>
    {
        /// <summary>
        /// Возвращает число элементов в коллекции
        /// </summary>
        int FetchCount();

        /// <summary>
        /// Возвращает подколлекцию <see cref="IList{T}"/> начинающуюся с <param name="startIndex"/> и содержащую <param name="count"/> элементов
        /// </summary>
        IList<T> FetchRange(int startIndex, int count);
    }
}

using System.Collections.Generic;
using Ui.Models;

namespace Ui.XmlConfiguration.Abstracts
{
    /// <summary>
    /// Интерфейс преобразователя текстового
    /// описателя устройства в объект
    /// </summary>
    public interface IDeviceDecscriptorParser
    {
        /// <summary>
        /// Создать объект <see cref="DeviceInfo"/> путём
        /// разбора строки-дескриптора <param name="descriptor"></param>
        /// </summary>
        DeviceInfo ParseDeviceInfo(string descriptor);

        /// <summary>
        /// Создать коллекцию объектов <see cref="DeviceInfo"/> путём
        /// разбора коллекции строк-дескрипторов <param name="descriptors"></param>
        /// </summary>
        IEnumerable<DeviceInfo> ParseAllDevices(IEnumerable<string> descriptors);
    }
}

namespace Ui.XmlConfiguration.Enums
{
    public enum SpindleMode
    {
        /// <summary>
        /// Unknown is -1, so default(SpindleMode) is Discrete rather than Unknown. An unset field
        /// has to be given Unknown by hand.
        /// </summary>
        Unknown = -1, //начальное инвалидное значение
        Discrete = 0, //Дискретные входы/выходы
        Analog = 1,  //аналоговый выход и оцифровка аналогового входа
        StepDir = 2, //управление 3-мя выходами для для шагового драйвера
        Dummy = 3 //устройство не используется
    }
}

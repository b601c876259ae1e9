using System.Windows;
using System.Windows.Controls;
using Ui.XmlConfiguration.Enums;

namespace Ui.Views
{
    /// <summary>
    /// Представляет набор данных для SpindleSettingsContentSelector
    /// </summary>
    public class SpindleSettingsContentSelector : DataTemplateSelector
    {
        #region Properties

        /// <summary>
        /// Шаблон дискретного шпинделя
        /// </summary>
        public DataTemplate DiscreteTemplate { get; set; }

        /// <summary>
        /// Аналоговый шпиндель
        /// </summary>
        public DataTemplate AnalogTemplate { get; set; }

        /// <summary>
        /// Шпиндель с шагом
        /// </summary>
        public DataTemplate StepDirTemplate { get; set; }

        /// <summary>
        /// Пустой шаблон
        /// </summary>
        public DataTemplate EmptyTemplate { get; set; }

        /// <summary>
        /// Внешний шпиндель
        /// </summary>
        public DataTemplate ExternalTemplate { get; set; }

        #endregion

        /// <summary>
        /// Выбор шаблона для данных
        /// </summary>
        /// <param name="item">Элемент</param>
        /// <param name="container">Контейнер</param>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item means no spindle is chosen yet, so the panel shows the empty template
            // instead of failing on the cast below.
            if (item == null)
                return EmptyTemplate;
            // The cast throws unless the item is a boxed SpindleMode, so the bound content must be
            // the mode value itself, not a settings object.
            var spindleType = (SpindleMode)item;

            switch (spindleType)
            {
                case SpindleMode.Unknown:
                    return EmptyTemplate;
                case SpindleMode.Discrete:
                    return DiscreteTemplate;
                case SpindleMode.Analog:
                    return AnalogTemplate;
                case SpindleMode.StepDir:
                    return StepDirTemplate;
                // The Dummy mode is shown with the external spindle panel.
                case SpindleMode.Dummy:
                    return ExternalTemplate;
                default:
                    // Any SpindleMode value not listed here throws, so a new mode needs its own
                    // case and template.
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}

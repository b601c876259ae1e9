using System.Windows;
using System.Windows.Controls;
using Ui.Models;

namespace Ui.Views.Templates
{
	/// <summary>
	/// A selector to decide between the analog and the discrete template.
	/// </summary>
	class DiagMultiplexerInputsTemplateSelector : DataTemplateSelector
	{
		#region Property: DiscreteInputTemplate

		private DataTemplate discreteInputTemplate;
		/// <summary>
		/// Gets or sets the DiscreteInputTemplate.
		/// </summary>
		internal DataTemplate DiscreteInputTemplate
		{
			get { return discreteInputTemplate; }
			set { discreteInputTemplate = value; }
		}

		#endregion


		#region Property: AnalogInputTemplate
		private DataTemplate analogInputTemplate;
		/// <summary>
		/// Gets or sets the AnalogInputTemplate.
		/// </summary>
		internal DataTemplate AnalogInputTemplate
		{
			get { return analogInputTemplate; }
			set { analogInputTemplate = value; }
		}
		#endregion
		#region Overrides

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Any item that is not an InputSignalState gets a null template, which leaves WPF to
			// use its default presentation for it.
			InputSignalState inputState = item as InputSignalState;
			if (inputState == null)
				return null;

			// Every input that is not analog is treated as discrete. If the matching template was
			// never assigned, null is returned.
			if (inputState.IsAnalog)
				return AnalogInputTemplate;
			return DiscreteInputTemplate;
		}

		#endregion
	}
}

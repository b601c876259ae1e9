/*
 * Named parameter set exposing modified and custom flags, content, and an edit command.
 */
using System.Windows.Input;

namespace ViewModelContracts
{
	internal interface IParameterSet
	{
		string Name { get; }

		bool IsModified { get; }

		bool IsCustom { get; }

		string Content { get; }

		ICommand EditCommand { get; }
	}
}

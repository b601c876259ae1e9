using System;

namespace Ui.Annotations
{
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// Default value. Same as <see cref="ImplicitUseTargetFlags.Itself"/>
		/// </summary>
		Default = Itself,
		/// <summary>
		/// Default is declared above this member but still equals 1. WithMembers is 3.
		/// </summary>
		Itself = 1,
		/// <summary>
		/// Members of entity marked with attribute are considered used.
		/// </summary>
		Members = 2,
		/// <summary>
		/// Entity marked with attribute and all its members considered used.
		/// </summary>
		WithMembers = Itself | Members
	}
}

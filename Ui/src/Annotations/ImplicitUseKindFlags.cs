using System;

namespace Ui.Annotations
{
	[Flags] 
	public enum ImplicitUseKindFlags
	{
        /// <summary>Only entity marked with attribute considered used.</summary>
        Access = 1,
        /// <summary>
        /// Indicates implicit assignment to a member.
        /// </summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        /// Indicates implicit instantiation of a type.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8 ,
        /// <summary>
        /// Default combines the values 1, 2 and 4 into 7. InstantiatedNoFixedConstructorSignature
        /// is not included.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    }
}

/*
 * The static constructor and Initialize have empty bodies; only the instance constructor does
 * work, passing the new object to InitializeInstance.
 */
using System.Runtime.CompilerServices;

namespace RuntimeStartup
{
	internal partial class ProtectionStub
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static ProtectionStub ()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize ()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProtectionStub ()
		{
			InitializeInstance(this);
		}

		private static bool initialized;
	}
}

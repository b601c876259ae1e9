/*
 * Turns metadata tokens into runtime type and field handles for the assembly containing this
 * class. The static constructor caches the ModuleHandle of the first module that
 * Assembly.GetModules returns, and both resolvers read that cached handle, so tokens are
 * interpreted against that one module.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace RuntimeMetadata
{
	internal partial class MetadataTokenResolver
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static MetadataTokenResolver ()
		{
			MetadataTokenResolver.moduleHandle = MetadataTokenResolver.GetModuleHandle(((Module[])MetadataTokenResolver.GetModules(MetadataTokenResolver.GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return MetadataTokenResolver.moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle ResolveFieldHandle(int token)
		{
			return MetadataTokenResolver.moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataTokenResolver ()
		{
			InitializeInstance(this);
		}

		/// <summary>
		/// AlwaysTrue and AlwaysFalse return fixed constants through a non-inlined call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle a)
		{
			return Type.GetTypeFromHandle(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModules(object a)
		{
			return ((Assembly)a).GetModules();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ModuleHandle GetModuleHandle(object a)
		{
			return ((Module)a).ModuleHandle;
		}

		/// <summary>
		/// Filled once by the static constructor, before any resolver can run.
		/// </summary>
		internal static ModuleHandle moduleHandle;
	}
}

/*
 * Fills the static fields of a type that is looked up at run time with delegates, so that calls
 * can go through delegates that are bound when the code loads. The static constructor runs both
 * setup calls. It then stores the manifest module of the assembly that holds type token 0x02000055
 * in TargetModule, which InitializeProxies needs before it can resolve anything.
 */
#pragma warning disable
#region "Imports"

using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Oxyfuel.Runtime
{
    internal partial class ProxyDelegateResolver
    {
        internal static Module TargetModule;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeProxies(int typemdt)
        {
            // The argument is a TypeDef row number, and adding 0x02000000 makes it a full type
            // token, so 5 gives 0x02000005.
            var nh = TargetModule.ResolveType(0x02000000 + typemdt);
            for (int i = 0; i < nh.GetFields().Length; i++)
            {
                var fh = nh.GetFields()[i];
                // The method token is the field's own metadata token plus 0x06000000, and the cast
                // throws if that token resolves to a constructor.
                var mh = (MethodInfo)TargetModule.ResolveMethod((0x06000000 + fh.MetadataToken));
                // Both targets are null because each field is static and each delegate binds a
                // static method.
                fh.SetValue(null, Delegate.CreateDelegate(nh, mh));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProxyDelegateResolver()
        {
            // Building an instance repeats the runtime setup before the new object is passed to
            // ask.
            InitializeRuntime();
            ask(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ProxyDelegateResolver()
        {
            InitializeProtection();
            InitializeRuntime();
            var theType = Type.GetTypeFromHandle(ResolveTypeHandle(0x02000055));
            TargetModule = theType.Assembly.ManifestModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.GAJICNFJHMAMPFJDFGEANNPIHBONMKDABDOD();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeProtection()
        {
            KFDGFBNMJJIMJDKOBMKFBHECJDGILGPIILFD.JNJLPMLFMCIKPPICECLDJIDJHDGFFCMHAHCG.kLjw4iIsCLsZtxc4lksN0j();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return CFJHKEAEFBAMNECACBCDONAKCBAEICAFJPEJ.BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD.LMOPHPLGAGGCNECECCIKFANPNLIIHCHNLCDG(token);
        }
    }
}

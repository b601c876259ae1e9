namespace Ui.Properties {

    using System;
    using System.Runtime.CompilerServices;
    using static ProtectionRuntime.HiddenStrings;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Resources {

        internal Resources() {
            InitializeRuntime();
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Ui.Properties.Resources", typeof(Resources).Assembly);
                }
                return (global::System.Resources.ResourceManager)resourceMan;
            }
        }
        
        private static object resourceMan;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return (global::System.Globalization.CultureInfo)resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        private static object resourceCulture;

        internal static global::System.Drawing.Bitmap Image01 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171526), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image02 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171558), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image03 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171594), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image04 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171630), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image05 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171662), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image06 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171698), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image07 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171734), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image08 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171776), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image09 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171810), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image10 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171844), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image11 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171886), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image12 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171928), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image13 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171964), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image14 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(171994), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image15 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(172042), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image16 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(172072), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image17 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(172102), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Image18 {
            get {
                object obj = ResourceManager.GetObject((string)GetString(172132), Culture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Modulemanager_Find_MessageBoxText_Searching_for_modules_in__0_ {
            get {
                return ResourceManager.GetString("Modulemanager_Find_MessageBoxText_Searching_for_modules_in__0_", Culture);
            }
        }

        internal static string Modulemanager_Find_MessageBoxText_Searching_in__0__directory_found__1__files {
            get {
                return ResourceManager.GetString("Modulemanager_Find_MessageBoxText_Searching_in__0__directory_found__1__files", Culture);
            }
        }

        internal static string Modulemanager_Find_MessageBoxText_module___ {
            get {
                return ResourceManager.GetString("Modulemanager_Find_MessageBoxText_module___", Culture);
            }
        }

        internal static string Modulemanager_Find_MessageBoxText_added__0_____1___from__2_____ID______3___of__found_modules_ {
            get {
                return ResourceManager.GetString("Modulemanager_Find_MessageBoxText_added__0_____1___from__2_____ID______3___of__found_modules_", Culture);
            }
        }
        
        internal static string KeyDown {
            get {
                return ResourceManager.GetString("KeyDown", Culture);
            }
        }

        internal static string KeyPressed {
            get {
                return ResourceManager.GetString("KeyPressed", Culture);
            }
        }

        internal static string KeyUp {
            get {
                return ResourceManager.GetString("KeyUp", Culture);
            }
        }

        internal static bool AlwaysTrue() {
            return true;
        }
        
        internal static bool AlwaysFalse() {
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.AGMEKOCNMAIFOKGEFIDDPJLEIDAMEPIBNCIC();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token) {
            return global::RuntimeMetadata.MetadataTokenResolver.ResolveTypeHandle(token);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type TypeFromHandle(RuntimeTypeHandle a) {
            return Type.GetTypeFromHandle(a);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int a) {
            return MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(a);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object a, object c, object d) {
            return ((global::System.Resources.ResourceManager)(a)).GetObject(((string)(c)), ((global::System.Globalization.CultureInfo)(d)));
        }
    }
}

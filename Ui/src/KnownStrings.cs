/*
 * Builds a fixed list of two strings when the class is first used. Each string is fetched by an
 * integer key through GetString, and only after Initialize has run in the static constructor.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Ui {
    static class KnownStrings {
        static readonly List<string> items;
        [MethodImpl(MethodImplOptions.NoInlining)]
        static KnownStrings() {
            Initialize();
            items = new List<string> {
                (string)GetString(171234),
                (string)GetString(171384)
            };
        }
        internal static List<string> Items {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Returns the one shared list rather than a copy, so anything added or removed
                // through Items is seen by every later caller.
                return items;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize() {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.AGMEKOCNMAIFOKGEFIDDPJLEIDAMEPIBNCIC();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int a) {
            // The result comes back as object, and the constructor casts it to string; that cast
            // throws InvalidCastException if the lookup yields any other type.
            return MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(a);
        }
        /// <summary>
        /// NoInlining keeps this and AlwaysFalse as real calls, so the JIT cannot fold them into
        /// constants at the call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() {
            return false;
        }
    }
}

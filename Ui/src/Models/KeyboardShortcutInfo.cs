/*
 * Holds a key gesture together with the module type that the shortcut needs. Both values are set
 * through the constructor and can be replaced through plain setters. No setter raises
 * PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ui.Models
{
    public class KeyboardShortcutInfo
    {
        private AnyKeyGesture _gesture;

        /// <summary>
        /// Stored as given; the class does not check it against any module state itself.
        /// </summary>
        private Shared.Enumerations.ModuleType _moduleRequired;

        public Shared.Enumerations.ModuleType ModuleRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._moduleRequired;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._moduleRequired = value;
            }
        }

        public AnyKeyGesture Gesture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._gesture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._gesture = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;



        #pragma warning disable 414, 3021
        #region Methods
        /// <summary>
        /// When no module type is passed, the numeric value cast here to ModuleType is stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyboardShortcutInfo(AnyKeyGesture gesture, Shared.Enumerations.ModuleType moduleRequired = (Shared.Enumerations.ModuleType)33554559)
        {
            this._gesture = gesture;
            this._moduleRequired = moduleRequired;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(string propertyName)
        {
            // Copy-free null check before invoking; with no subscribers nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #pragma warning restore 

    }
}

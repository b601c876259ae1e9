/*
 * Keeps a module's view state, which parts are expanded and the last process used, and notifies
 * bound listeners when either changes. Each setter raises PropertyChanged only when the new value
 * differs, through a shared helper that skips raising when nobody is subscribed. DeepClone builds
 * an independent copy via a private copy constructor.
 */
using System;
using System.ComponentModel;
using Ui.Enumerations;
using Common.Cloneable;
namespace Ui.Models
{
    public class ModuleEntity : INotifyPropertyChanged, IDeepCloneable<ModuleEntity>
    {        
        #region Attributes
        #region public
        private UserControlVisibility _ExpandedParts;        
        private string _LastUsedProcess;        
        #endregion

        #region private        
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #endregion       
                
        #region Properties
        public UserControlVisibility ExpandedParts
        {
            get
            {
                return _ExpandedParts;
            }
            set
            {
                // Skips the assignment and notification for an equal value, so setting the same
                // state again does not trigger listeners.
                if (_ExpandedParts != value)
                {
                    _ExpandedParts = value;
                    NotifyPropertyChanged("ExpandedParts");
                }
            }
        }
        
        public string LastUsedProcess
        {
            get
            {
                return _LastUsedProcess;
            }
            set
            {
                // Compares with the static string.Equals, so a null field or value is handled.
                if (!(string.Equals(_LastUsedProcess, value)))
                {
                    _LastUsedProcess = value;
                    NotifyPropertyChanged("LastUsedProcess");
                }
            }
        }
        #endregion

        #region Constructors            
        public ModuleEntity()
        {
            this._ExpandedParts = UserControlVisibility.None;
            // Starts as empty rather than null.
            this._LastUsedProcess = string.Empty;
        }
        /// <summary>
        /// Copies fields directly rather than through the setters, so the clone raises no events
        /// and starts without the source's subscribers; the string is shared, which is enough since
        /// strings are immutable.
        /// </summary>
        private ModuleEntity(ModuleEntity obj)
        {           
            this._ExpandedParts = obj._ExpandedParts;
            this._LastUsedProcess = obj._LastUsedProcess;
        }
        public ModuleEntity DeepClone()
        {
            return new ModuleEntity(this);
        }
       
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}

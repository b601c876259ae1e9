/*
 * A bindable item that pairs a modifier with a button chosen from a shared collection view of
 * ButtonItem objects, and shows that button's image. The constructor reads the view's current item
 * to seed the mapping and the image, so the view must already have a ButtonItem selected. View
 * reads through ViewSource each time, and assigning ViewSource raises a change for "View" so
 * bindings fetch the new view.
 */
using System;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Shared.Enumerations;

namespace Plugins.Pendant.Models
{
    public class ModifierEntity : INotifyPropertyChanged
    {
        #region Members

        private ModifierMapping _mapping;
        private CollectionViewSource _viewSource;
        /// <summary>
        /// Stored once by the constructor and exposed read-only through Filter.
        /// </summary>
        private Predicate<Object> _filter;
        private BitmapImage _image;
        #endregion

        #region Properties

        public ICollectionView View 
        {
            get
            {
                // Reads through the current ViewSource each time, so it always reflects the latest
                // assignment.
                return _viewSource.View;
            }
        }

        public BitmapImage Image
        {
            get
            {
                return _image;
            }
            set
            {
                // No equality check: every assignment raises a notification, even with the same
                // image.
                _image = value;
                RaisePropertyChanged("Image");
            }
        }

        public Predicate<Object> Filter
        {
            get
            {
                return _filter;
            }
        }

        public CollectionViewSource ViewSource
        {
            get
            {
                return _viewSource;
            }
            set
            {
                _viewSource = value;
                // Notifies "View", not "ViewSource", because bindings use the View derived from
                // it.
                RaisePropertyChanged("View");
            }
        }

        public ModifierMapping Mapping
        {
            get
            {
                return _mapping;
            }
            set
            {
                // Always raises, even when the same mapping is assigned again.
                _mapping = value;
                RaisePropertyChanged("Mapping");
            }
        }

        #endregion

        public ModifierEntity(ModifierButtons modifier, CollectionViewSource viewSource, Predicate<Object> filter)
        {
            _viewSource = viewSource;
            _filter = filter;
            // Precondition: CurrentItem must be a ButtonItem. With no current item the cast gives
            // null and reading PendantButton throws; any other type throws InvalidCastException.
            _mapping = new ModifierMapping(modifier, ((ButtonItem)viewSource.View.CurrentItem).PendantButton);
            _image = ((ButtonItem)viewSource.View.CurrentItem).Image;
            
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Helpers

        private void RaisePropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

    }
}

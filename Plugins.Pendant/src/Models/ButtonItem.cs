/*
 * Holds a pendant control and its image, both fixed at construction. Equality and the hash code
 * depend on the control alone. Two items with the same control but different images are therefore
 * equal, so a set or dictionary keeps at most one item per control.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Plugins.Pendant.Models
{
	public class ButtonItem : IEquatable<ButtonItem>, INotifyPropertyChanged
	{
		private PendantControl _pendantButton;
		private BitmapImage _image;

		public BitmapImage Image
		{
			get { return this._image; }
		}

		public PendantControl PendantButton
		{
			get { return this._pendantButton; }
		}

		public ButtonItem(PendantControl button, BitmapImage image)
		{
			this._pendantButton = button;
			this._image = image;
		}

		public override int GetHashCode()
		{
			return this._pendantButton.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// The as-cast yields null for other types, and Equals(ButtonItem) turns that null into
			// false.
			return this.Equals(obj as ButtonItem);
		}

		public bool Equals(ButtonItem obj)
		{
			return obj != null && obj._pendantButton == this._pendantButton;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string property)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;

			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
	}
}

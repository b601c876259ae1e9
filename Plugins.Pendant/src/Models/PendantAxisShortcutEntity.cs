/*
 * Wraps an analog-axis pendant function as a shortcut entry that carries an ID, an action view and
 * a highlight flag. Only IsHighlighted notifies, and only when its value actually changes, so
 * assigning the same value again raises no event. ID, ActionView and Shortcut change silently.
 */
using System.ComponentModel;
using Common.Collections;
using Plugins.Pendant.Abstract;

namespace Plugins.Pendant.Models
{
	public class PendantAxisShortcutEntity : INotifyPropertyChanged, IPendantShortcutEntity
	{
		private int _id;
		private AnalogAxisPendantFunction _shortcut;
		private CollectionViewEntity _actionView;
		private bool _isHighlighted;

		public bool IsHighlighted
		{
			get => this._isHighlighted;
			set
			{
				if (this._isHighlighted != value)
				{
					this._isHighlighted = value;
					this.RaisePropertyChanged("IsHighlighted");
				}
			}
		}

		public CollectionViewEntity ActionView
		{
			get => this._actionView;
			set => this._actionView = value;
		}

		public AnalogAxisPendantFunction Shortcut
		{
			get => this._shortcut;
			set => this._shortcut = value;
		}

		public int ID
		{
			get => this._id;
			set => this._id = value;
		}

		/// <summary>
		/// The shortcut is stored as given, and ID and ActionView stay at their defaults until they
		/// are assigned.
		/// </summary>
		public PendantAxisShortcutEntity(AnalogAxisPendantFunction shortcut)
		{
			this._shortcut = shortcut;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string property)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;

			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
	}
}

/*
 * Wraps a button function as a shortcut entry that carries an ID, an action view and a highlight
 * flag. IsHighlighted raises PropertyChanged only when its value actually changes. ID, ActionView
 * and Function change without notification.
 */
using System.ComponentModel;
using Common.Collections;
using Plugins.Pendant.Abstract;

namespace Plugins.Pendant.Models
{
	public class PendantButtonShortcutEntity : INotifyPropertyChanged, IPendantShortcutEntity
	{
		private int _id;
		private ButtonFunction _function;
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

		public int ID
		{
			get { return this._id; }
			set { this._id = value; }
		}

		public ButtonFunction Function
		{
			get { return this._function; }
			set { this._function = value; }
		}

		/// <summary>
		/// Creates an empty ButtonFunction so that Function is not null for an entry built without
		/// arguments.
		/// </summary>
		public PendantButtonShortcutEntity()
		{
			this._function = new ButtonFunction();
		}

		/// <summary>
		/// Stores the given function as is, without copying it and without checking it for null.
		/// </summary>
		public PendantButtonShortcutEntity(ButtonFunction function)
		{
			this._function = function;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string property)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;

			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
	}
}

/*
 * Pairs a modifier-button combination with a numeric change rate and lets bindings observe edits
 * to the rate. Only ChangeRate raises PropertyChanged; assigning Modifier notifies no one.
 * DeepClone copies both fields through the private copy constructor. The event's backing field is
 * marked NonSerialized, so handlers are left out when the object is serialized.
 */
using System;
using System.ComponentModel;
using Common.Cloneable;

namespace Plugins.Pendant.Models
{
	[Serializable]
	public class AxisValueChangeRate : INotifyPropertyChanged, IDeepCloneable<AxisValueChangeRate>
	{
		private ModifierButtons _modifier;
		private double _changeRate;

		public double ChangeRate
		{
			get
			{
				return this._changeRate;
			}
			set
			{
				this._changeRate = value;
				this.RaisePropertyChanged("ChangeRate");
			}
		}

		/// <summary>
		/// When the rate argument is omitted, the rate starts at 1.0.
		/// </summary>
		public AxisValueChangeRate(ModifierButtons modifier, double changeRate = 1.0)
		{
			this._modifier = modifier;
			this._changeRate = changeRate;
		}

		public ModifierButtons Modifier
		{
			get
			{
				return this._modifier;
			}
			set
			{
				this._modifier = value;
			}
		}

		private AxisValueChangeRate(AxisValueChangeRate obj)
		{
			this._modifier = obj._modifier;
			this._changeRate = obj._changeRate;
		}

		public AxisValueChangeRate DeepClone()
		{
			return new AxisValueChangeRate(this);
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string property)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;

			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}
	}
}

/*
 * Models a rectangular zone with an id, size, position, display position, enabled and selected
 * flags, per-side overlap flags and half-values, and a list of ZoneOutput children. Property
 * setters go through the MVVM base class's Set so bound views get change notifications. ReadXml
 * loads size, position and outputs from an element and then derives IsEnabled from the outputs,
 * while WriteXml writes the id, position, size and outputs back. Equality and hashing rest on Id
 * alone, and DeepClone copies every property and clones each output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common;
using Common.Cloneable;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;

namespace Plasma.Aspiration.Models
{
	public class Zone: ObservableObject, IXmlSerializable, IDeepCloneable<Zone>, IEquatable<Zone>
	{
		#region Fields
		private double _height;
		private double _width;
		private double _xmin;
		private double _ymin;
		private double _xminDisplay;
		private double _yminDisplay;
		private bool _isEnabled;
		private bool _isSelected;
		private bool _haveTopOverlap;
		private bool _haveBottomOverlap;
		private bool _haveLeftOverlap;
		private bool _haveRightOverlap;
		private int _overlapHalfValueTop;
		private int _overlapHalfValueBottom;
		private int _overlapHalfValueLeft;
		private int _overlapHalfValueRight;
		/// <summary>
		/// Assigned only in constructors; the parameterless constructor leaves it 0, and ReadXml
		/// never changes it.
		/// </summary>
		private readonly int _id;
		/// <summary>
		/// The list reference never changes after construction; ReadXml clears and refills this
		/// same instance.
		/// </summary>
		private readonly List<ZoneOutput> _zoneOutputs;
		#endregion

		public int Id
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _id; }
		}

		public double Height
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _height; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// Set returns true only when the value actually changed, so MinSide is re-notified
				// only then; MinSide has no setter and would otherwise never tell bound views it
				// changed.
				if (Set(() => Height, ref _height, value))
					RaisePropertyChanged("MinSide");
			}
		}

		public double Width
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _width; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (Set(() => Width, ref _width, value))
					RaisePropertyChanged("MinSide");
			}
		}

		/// <summary>
		/// Computed from the fields on each read, e.g. width 40 and height 25 give 25.
		/// </summary>
		public double MinSide
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return Math.Min(_height, _width); }
		}

		public double Xmin
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _xmin; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => Xmin, ref _xmin, value); }
		}

		public double Ymin
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _ymin; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => Ymin, ref _ymin, value); }
		}

		public double XminDisplay
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _xminDisplay; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => XminDisplay, ref _xminDisplay, value); }
		}

		public double YminDisplay
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _yminDisplay; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => YminDisplay, ref _yminDisplay, value); }
		}

		public bool IsEnabled
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _isEnabled; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => IsEnabled, ref _isEnabled, value); }
		}

		public bool IsSelected
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _isSelected; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => IsSelected, ref _isSelected, value);  }
		}

		public bool HaveTopOverlap
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _haveTopOverlap; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => HaveTopOverlap, ref _haveTopOverlap, value); }
		}

		public bool HaveBottomOverlap
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _haveBottomOverlap; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => HaveBottomOverlap, ref _haveBottomOverlap, value); }
		}

		public bool HaveLeftOverlap
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _haveLeftOverlap; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => HaveLeftOverlap, ref _haveLeftOverlap, value); }
		}

		public bool HaveRightOverlap
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _haveRightOverlap; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => HaveRightOverlap, ref _haveRightOverlap, value); }
		}

		public int OverlapHalfValueTop
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _overlapHalfValueTop; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => OverlapHalfValueTop, ref _overlapHalfValueTop, value); }
		}

		public int OverlapHalfValueBottom
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _overlapHalfValueBottom; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => OverlapHalfValueBottom, ref _overlapHalfValueBottom, value); }
		}

		public int OverlapHalfValueLeft
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _overlapHalfValueLeft; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => OverlapHalfValueLeft, ref _overlapHalfValueLeft, value); }
		}

		public int OverlapHalfValueRight
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _overlapHalfValueRight; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { Set(() => OverlapHalfValueRight, ref _overlapHalfValueRight, value); }
		}

		/// <summary>
		/// Callers get the live list, so adding or removing outputs raises no notification and does
		/// not refresh IsEnabled; UpdateIsEnabled has to be called afterwards.
		/// </summary>
		public List<ZoneOutput> ZoneOutputs
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return _zoneOutputs; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Zone()
		{
			// Id stays 0 and every size, position and flag keeps its default.
			_zoneOutputs = new List<ZoneOutput>();
		}

		/// <summary>
		/// A zone with the given id and no size yet.
		/// </summary>
		public Zone(int id) : this()
		{
			_id = id;
		}

		/// <summary>
		/// A zone with the given id and size.
		/// </summary>
		public Zone(int id, double width, double height) : this(id)
		{
			_width = width;
			_height = height;
		}

		/// <summary>
		/// Copies through the public setters, so the new instance raises PropertyChanged while no
		/// handlers can be attached yet. It does not chain to the parameterless constructor, so the
		/// output list is created only on the last line; an early exit would leave it null. Display
		/// coordinates, selection and overlap values are copied here even though the XML methods do
		/// not persist them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private Zone(Zone other)
		{
			_id = other.Id;
			Height = other.Height;
			Width = other.Width;
			Xmin = other.Xmin;
			Ymin = other.Ymin;
			XminDisplay = other.XminDisplay;
			YminDisplay = other.YminDisplay;
			IsEnabled = other.IsEnabled;
			IsSelected = other.IsSelected;
			HaveTopOverlap = other.HaveTopOverlap;
			HaveBottomOverlap = other.HaveBottomOverlap;
			HaveLeftOverlap = other.HaveLeftOverlap;
			HaveRightOverlap = other.HaveRightOverlap;
			OverlapHalfValueTop = other.OverlapHalfValueTop;
			OverlapHalfValueBottom = other.OverlapHalfValueBottom;
			OverlapHalfValueLeft = other.OverlapHalfValueLeft;
			OverlapHalfValueRight = other.OverlapHalfValueRight;
			// Each output is cloned, so editing the clone's outputs leaves the source zone's
			// outputs untouched.
			_zoneOutputs = new List<ZoneOutput>(other.ZoneOutputs.Select(z => z.DeepClone()));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public XmlSchema GetSchema()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReadXml(XmlReader reader)
		{
			// ReadSubtree loads only this element into an XElement; once it is disposed the outer
			// reader rests on the element's last node, and the Read call moves past it so the
			// caller continues at the next sibling instead of rereading this zone.
			reader.MoveToContent();
			XElement element;
			using (var subtree = reader.ReadSubtree())
				element = XElement.Load(subtree);
			reader.Read();

			// An absent attribute becomes empty text before conversion, so what a missing or
			// malformed value yields is left to GetDoubleOrDefault. The id is not read here.
			Height = element.AttributeValueOrEmpty("Height").GetDoubleOrDefault();
			Width = element.AttributeValueOrEmpty("Width").GetDoubleOrDefault();
			Xmin = element.AttributeValueOrEmpty("Xmin").GetDoubleOrDefault();
			Ymin = element.AttributeValueOrEmpty("Ymin").GetDoubleOrDefault();

			// Existing outputs are cleared only when the element has at least one ZoneOutput
			// child; an element without any keeps whatever outputs the zone already holds, and
			// UpdateIsEnabled then judges those.
			var collection = element.Elements("ZoneOutput").ToList();
			if (collection.Any())
				ZoneOutputs.Clear();
			foreach (var node in collection)
			{
				// Passes -1 as the fallback for the Index attribute, the same value
				// UpdateIsEnabled treats as disabling the zone.
				var zoneOutput = new ZoneOutput(node.AttributeValueOrEmpty("Index").GetInt32(-1));
				// Each child gets its own reader from CreateReader, so ZoneOutput.ReadXml cannot
				// advance the reader positioned on this zone.
				zoneOutput.ReadXml(node.CreateReader());
				ZoneOutputs.Add(zoneOutput);
			}

			// Has to run after the outputs are loaded, because it is derived from them.
			UpdateIsEnabled();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteXml(XmlWriter writer)
		{
			// Writes its own element named "zone", while ReadXml accepts whichever element the
			// reader is on and does not check its name.
			writer.WriteStartElement("zone");
			// The id is read back by Zones, which creates the zone with it before ReadXml.
			writer.WriteAttributeString(ZonesXmlStrings.id, Id.ToString());

			// Invariant formatting keeps '.' as the decimal separator, e.g. 12.5 is written as
			// "12.5" under any culture. Only position, size and outputs are written, so a round
			// trip drops display coordinates, selection and overlap data, and IsEnabled is
			// recomputed on reading.
			writer.WriteAttributeString("Xmin", FormattableString.Invariant($"{Xmin}"));
			writer.WriteAttributeString("Ymin", FormattableString.Invariant($"{Ymin}"));
			writer.WriteAttributeString("Width", FormattableString.Invariant($"{Width}"));
			writer.WriteAttributeString("Height", FormattableString.Invariant($"{Height}"));
			foreach (var zoneOutput in ZoneOutputs)
				zoneOutput.WriteXml(writer);
			writer.WriteEndElement();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Zone DeepClone() { return new Zone(this); }

		/// <summary>
		/// Compares only Id, e.g. a 10 by 20 zone with id 3 equals a 50 by 50 zone with id 3.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool Equals(Zone other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			return Id == other.Id;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact type check means an instance of a derived type never equals a plain Zone,
			// even with the same Id.
			if (obj.GetType() != GetType()) return false;
			return Equals((Zone)obj);
		}

		/// <summary>
		/// Matches Equals by using Id; since the id is readonly, the hash stays stable while a zone
		/// sits in a hash set or dictionary.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetHashCode() { return Id; }

		/// <summary>
		/// Calls the static object.Equals, which returns true for two nulls and false for one null,
		/// and otherwise calls the Equals override.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool operator ==(Zone left, Zone right) { return Equals(left, right); }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool operator !=(Zone left, Zone right) { return !Equals(left, right); }

		/// <summary>
		/// Writes the fields directly and raises nothing, e.g. 40 by 25 becomes 25 by 40, and
		/// MinSide keeps its value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void SwapWidthAndHeight()
		{
			var temp = _width;
			_width = _height;
			_height = temp;
		}

		/// <summary>
		/// Tells bound views that the size changed; SwapWidthAndHeight and the constructors set the fields without notice.
		/// </summary>
		internal void UpdateBounds()
		{
			RaisePropertyChanged(nameof(Width));
			RaisePropertyChanged(nameof(Height));
			RaisePropertyChanged(nameof(MinSide));
		}

		/// <summary>
		/// Enabled only when the list is non-empty and no output has Index -1. Examples: no outputs
		/// give false, indexes 2 and 5 give true, and 2, -1, 5 stop at -1 with false. Every
		/// assignment goes through the setter, so one call can notify twice, e.g. going true and
		/// then false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void UpdateIsEnabled()
		{
			IsEnabled = ZoneOutputs.Count != 0;
			foreach (var output in ZoneOutputs)
				if (output.Index != -1)
					IsEnabled = true;
				else
				{
					IsEnabled = false;
					break;
				}
		}
	}
}

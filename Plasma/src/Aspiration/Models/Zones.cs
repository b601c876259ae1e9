/*
 * Holds a grid of zones stored row by row, XCount to a row and YCount rows, together with the
 * table's dimensions, machine minimum offsets, axis orientation and rotation angle, and raises
 * change notifications through the MvvmLight base when properties are set. ReadXml loads the
 * attributes and the child zone elements, swaps each zone's width and height when the orientation
 * is BackRight, and then corrects the table dimensions from the zone sizes. WriteXml applies the
 * same swap only to the written copy. CalculateDisplayLimits lays the zones out from zone 0, and
 * CalculateMachineLimits copies those positions into machine coordinates, so
 * RecalculateZonePositions runs them in that order; FinalizeZones then sets the table dimensions
 * from the first row and column.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Linq;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Common.Collections;
using Common.ExtensionMethods;

namespace Plasma.Aspiration.Models
{
    [XmlRoot("zones")]
    public class Zones : ObservableObject, IXmlSerializable, Common.Cloneable.IDeepCloneable<Zones>
    {

        #region Private members

        private int _xCount;
        private int _yCount;
        private double _tableDimensionAlongX;
        private double _tableDimensionAlongY;
        private double _xMinMachine;
        private double _yMinMachine;
        private Axis _axesOrientation;
        private int _rotationAngle;
        /// <summary>
        /// Row-major order: index = row * XCount + column, so the zone at index - XCount is the one
        /// directly above, as CalculateDisplayLimits relies on.
        /// </summary>
        private readonly ObservableCollection<Zone> _zonesCollection;
 

        #endregion

        #region Public members

        public double TableDimensionAlongX
        {
            get { return _tableDimensionAlongX; }
            set { Set(()=> TableDimensionAlongX, ref _tableDimensionAlongX, value); }
        }

        public double TableDimensionAlongY
        {
            get { return _tableDimensionAlongY; }
            set { Set(() => TableDimensionAlongY, ref _tableDimensionAlongY, value); }
        }
         
        public double XminMachine
        {
            get { return _xMinMachine; }
            set { Set(() => XminMachine, ref _xMinMachine, value); }
        }
         
        public double YminMachine
        {
            get { return _yMinMachine; }
            set { Set(() => YminMachine, ref _yMinMachine, value); }
        }

        public int XCount
        {
            get { return _xCount; }
            set { Set(() => XCount, ref _xCount, value); }
        }

        public int YCount
        {
            get { return _yCount; }
            set { Set(() => YCount, ref _yCount, value); }
        }

        public Axis AxesOrientation
        {
            get { return _axesOrientation; }
            set { Set(() => AxesOrientation, ref _axesOrientation, value); }
        }

        public int RotationAngle
        {
            get { return _rotationAngle; }
            set { Set(() => RotationAngle, ref _rotationAngle, value); }
        }

        public ObservableCollection<Zone> ZonesCollection
        {
            get
            {
                return _zonesCollection;
            }
        }
        #endregion
       
        public Zones()
        {      
            _zonesCollection = new ObservableCollection<Zone>();
        }

        /// <summary>
        /// Used only by DeepClone; each Zone is cloned through its own DeepClone, and fields are
        /// assigned directly, so no PropertyChanged is raised while copying.
        /// </summary>
        private Zones(Zones other)
        {
            _zonesCollection = new ObservableCollection<Zone>(other.ZonesCollection.Select( z => z.DeepClone() ));
            _xCount = other._xCount;
            _yCount = other._yCount;
            _tableDimensionAlongX = other._tableDimensionAlongX;
            _tableDimensionAlongY = other._tableDimensionAlongY;
            _xMinMachine = other._xMinMachine;
            _yMinMachine = other._yMinMachine;
            _axesOrientation = other._axesOrientation;
            _rotationAngle = other._rotationAngle;
        }

        public XmlSchema GetSchema()
        {
            return (null);
        }
        
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();

            // Reading the subtree into an XElement lets attributes and child zone elements be read
            // by name, and keeps reading to the current element.
            var zone = XElement.Load(reader.ReadSubtree());
            
            // A missing attribute arrives as an empty string and the OrDefault helper supplies the
            // value; each assignment goes through the property setter and so raises
            // PropertyChanged.
            XCount = Common.Helpers.Methods.HelperMethods.GetInt32OrDefault(zone.AttributeValueOrEmpty("count_x"));
            YCount = Common.Helpers.Methods.HelperMethods.GetInt32OrDefault(zone.AttributeValueOrEmpty("count_y"));
            XminMachine = Common.Helpers.Methods.HelperMethods.GetDoubleOrDefault(zone.AttributeValueOrEmpty("xmin_machine"));
            YminMachine = Common.Helpers.Methods.HelperMethods.GetDoubleOrDefault(zone.AttributeValueOrEmpty("ymin_machine"));
            TableDimensionAlongX = Common.Helpers.Methods.HelperMethods.GetDoubleOrDefault(zone.AttributeValueOrEmpty("dim_along_x"));
            TableDimensionAlongY = Common.Helpers.Methods.HelperMethods.GetDoubleOrDefault(zone.AttributeValueOrEmpty("dim_along_y"));
            RotationAngle = Common.Helpers.Methods.HelperMethods.GetInt32OrDefault(zone.AttributeValueOrEmpty("rotation_angle"));
            // Stored as the enum's integer value, matching WriteXml's "D" format, so the value
            // round-trips.
            AxesOrientation = (Axis)Common.Helpers.Methods.HelperMethods.GetInt32OrDefault(zone.AttributeValueOrEmpty("axes_orientation"));
            
            // Zones are appended to whatever the collection already holds; nothing is cleared
            // first.
            ReadZones(zone.Elements(XName.Get("zone")));

            // For BackRight the file holds width and height swapped, so swapping here gives the
            // in-memory values; WriteXml swaps again on the way out.
            if (AxesOrientation == Axis.BackRight)
            {
                foreach (var z in ZonesCollection)
                {
                    z.SwapWidthAndHeight();
                }
            }

            // Stored dimensions are replaced only when the zone sums disagree with them by more
            // than 1.0.
            AdjustTableDimensions();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("zones");
            writer.WriteAttributeString("count_x", _xCount.ToString());
            writer.WriteAttributeString("count_y", _yCount.ToString());
            // Four decimals with a dot separator in every locale, e.g. 1250.5 becomes "1250.5000".
            writer.WriteAttributeString("xmin_machine", string.Format(CultureInfo.InvariantCulture, "{0:f4}", XminMachine));
            writer.WriteAttributeString("ymin_machine", string.Format(CultureInfo.InvariantCulture, "{0:f4}", YminMachine));
            writer.WriteAttributeString("dim_along_x", string.Format(CultureInfo.InvariantCulture, "{0:f4}", TableDimensionAlongX));
            writer.WriteAttributeString("dim_along_y", string.Format(CultureInfo.InvariantCulture, "{0:f4}", TableDimensionAlongY));
            writer.WriteAttributeString("rotation_angle", RotationAngle.ToString());
            writer.WriteAttributeString("axes_orientation", AxesOrientation.ToString("D"));

            // Swapping here means the zones are written in file form; the block after the write
            // loop swaps them back.
            if (AxesOrientation == Axis.BackRight)
            {
                foreach (var zone in ZonesCollection)
                {
                    zone.SwapWidthAndHeight();
                }
            }

            foreach (var zone in ZonesCollection)
            {
                zone.WriteXml(writer);
            }

            // The swap is for the written copy only: the zones in memory get their dimensions back.
            if (AxesOrientation == Axis.BackRight)
            {
                foreach (var zone in ZonesCollection)
                {
                    zone.SwapWidthAndHeight();
                }
            }
            writer.WriteEndElement();
        }

        private void ReadZones(System.Collections.Generic.IEnumerable<XElement> d)
        {
            foreach (var zoneEl in d)
            {
                // The zone's id comes from its id attribute before the zone reads the rest of its
                // element through its own reader.
                var z = new Zone(Common.Helpers.Methods.HelperMethods.GetInt32(zoneEl.AttributeValueOrEmpty(ZonesXmlStrings.id), 0));
                z.ReadXml(zoneEl.CreateReader());
                ZonesCollection.Add(z);
            }
        }

        public Zones DeepClone()
        {
            return new Zones(this);
        }

        #region Methods used to calculate the display zone limits

        /// <summary>
        /// Places the zones on the display grid and in machine coordinates after zones were added, removed or resized.
        /// </summary>
        internal void RecalculateZonePositions()
        {
            // Display limits must come first because CalculateMachineLimits copies them.
            CalculateDisplayLimits();
            CalculateMachineLimits();
        }

        /// <summary>
        /// Tells the table scheme that the zones changed.
        /// </summary>
        internal void RefreshZonesView()
        {
            // The collection reference never changes, so raising PropertyChanged for it is what
            // makes bindings re-read the zones after their bounds are updated.
            foreach (var zone in ZonesCollection)
            {
                zone.UpdateBounds();
            }

            RaisePropertyChanged(nameof(ZonesCollection));
        }

        /// <summary>
        /// Brings positions and table dimensions in line with the zones before the configuration is sent.
        /// </summary>
        internal void FinalizeZones()
        {
            // Unlike AdjustTableDimensions, CalculateTableDimensions overwrites both dimensions
            // unconditionally.
            RecalculateZonePositions();
            CalculateTableDimensions();
        }

        internal void CalculateDisplayLimits()
        {
            int ix;
            
            // Needs at least one zone; on an empty collection the indexer throws
            // ArgumentOutOfRangeException.
            ZonesCollection[0].XminDisplay = 0.0; 
            ZonesCollection[0].YminDisplay = 0.0;

            // First row: each zone starts where the previous one ends. With widths 100 and 150,
            // zone 1 starts at 100 and zone 2 at 250.
            for (ix = 1; ix < XCount; ix++)
            {
                ZonesCollection[ix].XminDisplay = ZonesCollection[ix - 1].XminDisplay + ZonesCollection[ix - 1].Width;
                ZonesCollection[ix].YminDisplay = ZonesCollection[ix - 1].YminDisplay;
            }

            // Later rows copy X from the zone above and start below it. With XCount 2 and heights
            // of 80, zone 2 gets Y 80 and the X of zone 0. The collection needs at least XCount *
            // YCount zones, and zones past that index are not positioned.
            for (ix = XCount; ix < XCount * YCount; ix++)
            {
                ZonesCollection[ix].YminDisplay = ZonesCollection[ix - XCount].YminDisplay + ZonesCollection[ix - XCount].Height;
                ZonesCollection[ix].XminDisplay = ZonesCollection[ix - XCount].XminDisplay;
            }
        }

        internal void CalculateMachineLimits()
        {
            // Orientations other than BackLeft and BackRight leave Xmin and Ymin unchanged.
            var orient = AxesOrientation;      

            if (orient == Axis.BackLeft)
            {
                foreach (var zone in ZonesCollection)
                {
                    zone.Xmin = zone.XminDisplay;
                    zone.Ymin = zone.YminDisplay;
                }                
            }
            else if (orient == Axis.BackRight)
            {
                foreach (var zone in ZonesCollection)
                {
                    // BackRight transposes the grid: display Y becomes machine X and display X
                    // becomes machine Y.
                    zone.Xmin = zone.YminDisplay;
                    zone.Ymin = zone.XminDisplay;                               
                }
            }    
        }


        /// <summary>
        /// The X length sums the widths of the first row. The Y length sums the heights of the
        /// first column, stepping by XCount. With an XCount below 1, for example a count_x missing
        /// from the loaded XML, both loops stop at once and both sums are 0.
        /// </summary>
        internal void CalculateTableDimensions()
        {
            double xLength = 0.0;
            double yLength = 0.0;

            // Throws if XCount exceeds the number of zones.
            for (int cols = 0; cols < XCount; cols++)
            {
                xLength += ZonesCollection[cols].Width;
            }

            // With XCount 3 and 6 zones, indices 0 and 3 are summed, one per row.
            for (int rows = 0; XCount > 0 && rows < ZonesCollection.Count; rows += XCount)
            {
                yLength += ZonesCollection[rows].Height;
            }

            TableDimensionAlongX = xLength;
            TableDimensionAlongY = yLength;
        }

        /// <summary>
        /// Takes the same sums as CalculateTableDimensions, but keeps the stored value when a sum
        /// is about zero or within 1.0 of it. Stored 2000 with a sum of 2000.6 stays 2000, a sum of
        /// 2500 replaces it, and a sum of 0 (no zones or XCount below 1) keeps 2000.
        /// </summary>
        internal void AdjustTableDimensions()
        {
            double xLength = 0.0;
            double yLength = 0.0;

            for (int cols = 0; cols < XCount; cols++)
            {
                xLength += ZonesCollection[cols].Width;
            }

            for (int rows = 0; XCount > 0 && rows < ZonesCollection.Count; rows += XCount)
            {
                yLength += ZonesCollection[rows].Height;
            }

            // Both tests are needed: the 0.01 test protects stored dimensions when the zones give
            // no length, and the 1.0 tolerance absorbs small rounding differences.
            if (Math.Abs(xLength) > 0.01 && Math.Abs(TableDimensionAlongX - xLength) > 1.0)
            {
                TableDimensionAlongX = xLength;
            }

            if (Math.Abs(yLength) > 0.01 && Math.Abs(TableDimensionAlongY - yLength) > 1.0)
            {
                TableDimensionAlongY = yLength;
            }
        }

        #endregion
    }
}

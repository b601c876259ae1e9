namespace Ui.Models
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Ui.Constants;
    using Common.Cloneable;

    /// <summary>
    /// The tool.
    /// </summary>
    [Serializable]
    [XmlType("tool")]
    public class Tool : INotifyPropertyChanged, IComparable<Tool>, IDeepCloneable<Tool>
    {
        /// <summary>
        /// Gets or sets the Tool Number
        /// </summary>
        [XmlAttribute(AttributeName = "number")]
        public int ToolNumber
        {
            get { return this.toolNumber; }
            // The table's sorted list re-sorts a tool on this notice; a row's tool number is set
            // on the tool itself.
            set { this.toolNumber = value; this.OnPropertyChanged(nameof(this.ToolNumber)); }
        }

        private int toolNumber;

        /// <summary>
        /// Gets or sets the Pocket number
        /// </summary>
        [XmlAttribute(AttributeName = "pocket")]
        public int PocketNumber { get; set; } 

        /// <summary>
        /// Gets or sets the Length
        /// </summary>
        [XmlAttribute(AttributeName = "Z")]
        public double Length { get; set; } 

        /// <summary>
        /// Gets or sets the Tool diameter
        /// </summary>
        [XmlAttribute(AttributeName = "diam")]
        public double Dia { get; set; } 

        /// <summary>
        /// Gets or sets the pocket X coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_X")]
        public Double PocketX {get; set;}

        /// <summary>
        /// Gets or sets the pocket Y coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_Y")]
        public Double PocketY {get; set;}

        /// <summary>
        /// Gets or sets the pocket Z coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_Z")]
        public Double PocketZ { get; set; }

        /// <summary>
        /// Gets or sets the pocket A coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_A")]
        public Double PocketA {get; set;}

        /// <summary>
        /// Gets or sets the pocket B coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_B")]
        public Double PocketB {get; set;}

        /// <summary>
        /// Gets or sets the pocket C coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_C")]
        public Double PocketC {get; set;}
        
        /// <summary>
        /// Gets or sets the pocket U coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_U")]
        public Double PocketU {get; set;}

        /// <summary>
        /// Gets or sets the pocket V coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_V")]
        public Double PocketV {get; set;}

        /// <summary>
        /// Gets or sets the pocket W coordinate
        /// </summary>
        [XmlAttribute(AttributeName = "pocket_W")]
        public Double PocketW {get; set;}

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        [XmlAttribute(AttributeName = "descr")]
        public string Descr { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tool"/> class.
        /// </summary>
        public Tool()
        {
            // XmlSerializer needs this public parameterless constructor. Any attribute missing
            // from the XML keeps the value set here, so tool and pocket numbers fall back to the
            // shared default instead of 0.
            this.ToolNumber = PMConstants.Int32DefaultValue;
            this.PocketNumber = PMConstants.Int32DefaultValue;
            this.Length = 0;
            this.Dia = 0;
            this.PocketX = 0;
            this.PocketY = 0;
            this.PocketZ = 0;
            this.PocketA = 0;
            this.PocketB = 0;
            this.PocketC = 0;
            this.PocketU = 0;
            this.PocketV = 0;
            this.PocketW = 0;
            // Starts empty rather than null, so the descr attribute is written as an empty value
            // instead of being left out.
            this.Descr = string.Empty;
        }

        /// <summary>
        /// Event for property changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed event
        /// </summary>
        /// <param name="info"> The property name </param>
        private void OnPropertyChanged(string info)
        {
            // With no subscribers the event is null and nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Comparable function
        /// </summary>
        /// <param name="other">The object to compare against</param>
        /// <returns>0 if the equal, -1 is this is smaller, 1 is this is bigger</returns>
        public int CompareTo(Tool other)
        {
            // Orders tools by tool number alone, so two tools with the same number compare as 0
            // whatever their pockets. A null other throws NullReferenceException instead of
            // sorting first.
            return this.ToolNumber.CompareTo(other.ToolNumber);
        }

        /// <summary>
        /// Create a deep clone of this object
        /// </summary>
        /// <returns>The deep clone</returns>
        public Tool DeepClone()
        {
            // Goes through the private copy constructor. Every field is a value type or an
            // immutable string, so changing the clone never changes the source.
            return new Tool(this);
        }

        /// <summary>
        /// Provides a string representation of the model
        /// </summary>
        /// <returns>The string representation</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Tool: {0}", this.ToolNumber);
            sb.Append(" (");
            // Doubles are formatted with the current culture, so the decimal separator depends on
            // the machine's settings; for example, 12.5 may print as "12,5".
            sb.AppendFormat("Length: {0}, Dia: {1}", this.Length, this.Dia);
            return sb.ToString(); 
        }

        /// <summary>
        /// C'tor with a source to copy
        /// </summary>
        /// <param name="other">The source to copy</param>
        private Tool(Tool other)
        {
            // Copies every serialized property. When a property is added to the class, it must
            // also be added here or DeepClone will silently leave it at its default.
            this.ToolNumber = other.ToolNumber;
            this.PocketNumber = other.PocketNumber;
            this.Length = other.Length;
            this.Dia = other.Dia;
            this.PocketX = other.PocketX;
            this.PocketY = other.PocketY;
            this.PocketZ = other.PocketZ;
            this.PocketA = other.PocketA;
            this.PocketB = other.PocketB;
            this.PocketC = other.PocketC;
            this.PocketU = other.PocketU;
            this.PocketV = other.PocketV;
            this.PocketW = other.PocketW;
            this.Descr = other.Descr;
        }
    }

}

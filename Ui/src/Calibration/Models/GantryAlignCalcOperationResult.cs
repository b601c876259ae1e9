namespace Ui.Calibration.Models
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using Common.ExtensionMethods;
    using Common.Helpers.Methods;

    using Ui.Enumerations;
    using Ui.Models;

    /// <summary>
    ///     Represents an operation result for a Gantry Align Calc operation.
    /// </summary>
    [XmlRoot("operation_result")]
    public class GantryAlignCalcOperationResult : OperationResultBase, INotifyPropertyChanged
    {
        /// <summary>
        ///     A value indicating if the arm calibration was a success or failure.
        /// </summary>
        private bool result;

        /// <summary>
        ///     The Delta Cam value that can be used to adjust the instrument\'s Delta Cam value.
        /// </summary>
        private double? delta;

        /// <summary>
        ///     A value indicating if the delta cam value is positive or negative.
        /// </summary>
        private bool positiveSide;

        /// <summary>
        ///     Represents a <see cref="PropertyChangedEventHandler"/>, which is the event field for the <see cref="PropertyChanged"/> event.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        ///     Initializes a new result of the GantryAlignmentCalc operation.
        /// </summary>
        public GantryAlignCalcOperationResult()
        {
            this.OperationType = OperationType.GantryAlignmentCalc;
        }

        /// <summary>
        ///     Get\sets a value indicating if the arm calibration was a success or failure.
        /// </summary>
        public bool Result
        {
            get
            {
                return this.result;
            }

            set
            {
                // The event is raised on every assignment, even when the value is unchanged.
                this.result = value;
                this.OnPropertyChanged("Result");
            }
        }

        /// <summary>
        ///     Get\sets the Delta Cam value that can be used to adjust the instrument\'s Delta Cam value.
        /// </summary>
        public double? Delta
        {
            get
            {
                return this.delta;
            }

            set
            {
                this.delta = value;
                this.OnPropertyChanged("Delta");
            }
        }

        /// <summary>
        ///     Get\sets a value indicating if the delta cam value is positive or negative.
        /// </summary>
        public bool PositiveSide
        {
            get
            {
                return this.positiveSide;
            }

            set
            {
                this.positiveSide = value;
                this.OnPropertyChanged("PositiveSide");
            }
        }

        /// <summary>
        ///     Gets a schema for the current object.
        /// </summary>
        /// <returns>
        ///     An <see cref="XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        ///     Reads the properties from their serialized XML sources 
        /// </summary>
        /// <param name="reader">
        ///     An <see cref="XmlReader"/> stream from which the <see cref="GantryAlignCalcOperationResult"/> is deserialized.
        /// </param>
        public override void ReadXml(XmlReader reader)
        {
            string str;

            // Skips the XML declaration, comments and whitespace so that XElement.Load starts on
            // the root element.
            reader.MoveToContent();

            // Loads the whole element, leaving the reader past its end tag, which IXmlSerializable
            // requires of ReadXml. Every field is then looked up by name, so child order in the
            // XML does not matter.
            var element = XElement.Load(reader);

            // Result, Delta and PositiveSide are assigned in this order through their setters, so
            // each raises PropertyChanged and listeners see them change one at a time, not as one
            // update.
            str = element.ElementOrEmpty("result").Value;
            this.Result = HelperMethods.StringToBoolean(str);

            str = element.ElementOrEmpty("delta").Value;
            // Delta is nullable, so it can keep a null that HelperMethods.GetDouble returns rather
            // than forcing it to zero.
            this.Delta = HelperMethods.GetDouble(str);

            str = element.ElementOrEmpty("positive_side").Value;
            this.PositiveSide = HelperMethods.StringToBoolean(str);
        }

        /// <summary>
        ///     Occurs when a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEventHandler handler2;

                // Lock-free subscribe. Read the current delegate, build a combined copy, and swap
                // it in only if the field still holds what was read. If another thread changed it
                // in between, retry with the newer value so no subscription is lost.
                var handler3 = this.propertyChanged;

                do
                {
                    handler2 = handler3;

                    var handler4 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);

                    // CompareExchange returns the value the field held. Equality with handler2
                    // means the swap happened and the loop ends.
                    handler3 = Interlocked.CompareExchange(ref this.propertyChanged, handler4, handler2);
                } 
                while (handler3 != handler2);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler handler2;

                // Same compare-and-swap loop as add. Removing a handler that is not subscribed
                // leaves the delegate unchanged, and the loop still ends after one pass.
                var handler3 = this.propertyChanged;

                do
                {
                    handler2 = handler3;

                    var handler4 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);

                    handler3 = Interlocked.CompareExchange(ref this.propertyChanged, handler4, handler2);
                } 
                while (handler3 != handler2);
            }
        }

        /// <summary>
        ///     Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">
        ///     The name of the property that has had its value changed.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so the null check and the call use the same delegate, even if
            // another thread unsubscribes in between.
            var handler = this.propertyChanged;

            if (handler == null)
            {
                return;
            }

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

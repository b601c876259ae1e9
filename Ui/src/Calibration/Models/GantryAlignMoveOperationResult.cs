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

    using Ui.Calibration.Enums;
    using Ui.Enumerations;
    using Ui.Models;

    /// <summary>
    ///     Represents an operation result for a Gantry Align Move operation.
    /// </summary>
    [XmlRoot("operation_result")]
    public class GantryAlignMoveOperationResult : OperationResultBase, INotifyPropertyChanged
    {
        /// <summary>
        ///     A value indicating if the arm calibration was a success or failure.
        /// </summary>
        private bool result;

        /// <summary>
        ///     A value indicating if the calibration process has completed.
        /// </summary>
        private bool finished;

        /// <summary>
        ///     The next stage in the calibration process.
        /// </summary>
        private CalibrationMoveStage nextStage;

        /// <summary>
        ///     Represents a <see cref="PropertyChangedEventHandler"/>, which is the event field for the <see cref="PropertyChanged"/> event.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        ///     Initializes a new result of the GantryAlignmentMove operation.
        /// </summary>
        public GantryAlignMoveOperationResult()
        {
            this.OperationType = OperationType.GantryAlignmentMove;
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
        ///     Get\sets a value indicating if the calibration process has completed.
        /// </summary>
        public bool Finished
        {
            get
            {
                return this.finished;
            }

            set
            {
                this.finished = value;
                this.OnPropertyChanged("Finished");
            }
        }

        /// <summary>
        ///     Get\sets the next stage in the calibration process.
        /// </summary>
        public CalibrationMoveStage NextStage
        {
            get
            {
                return this.nextStage;
            }

            set
            {
                this.nextStage = value;
                this.OnPropertyChanged("NextStage");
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
        ///     An <see cref="XmlReader"/> stream from which the <see cref="GantryAlignMoveOperationResult"/> is deserialized.
        /// </param>
        public override void ReadXml(XmlReader reader)
        {
            CalibrationMoveStage nextStage;

            string str;

            // Skips the XML declaration, comments and whitespace so that XElement.Load starts on
            // the root element.
            reader.MoveToContent();

            // Loads the whole element, leaving the reader past its end tag as IXmlSerializable
            // expects. Fields are looked up by name, so their order in the XML does not matter.
            var element = XElement.Load(reader);

            // Result, Finished and NextStage are assigned in this order through their setters, so
            // each raises its own PropertyChanged. A listener reacting to Result still sees the
            // previous Finished and NextStage.
            str = element.ElementOrEmpty("result").Value;
            this.Result = HelperMethods.StringToBoolean(str);

            str = element.ElementOrEmpty("finished").Value;
            this.Finished = HelperMethods.StringToBoolean(str);

            str = element.ElementOrEmpty("next_stage").Value;
            // The TryParse result is ignored. On an empty or unrecognised string, nextStage is set
            // to default(CalibrationMoveStage), the member with value 0. Matching is
            // case-sensitive, and a numeric string parses even if it names no defined member.
            Enum.TryParse(str, out nextStage);

            // Assigned through the property, not the field, so the UI is notified of the stage.
            this.NextStage = nextStage;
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

                // Lock-free subscribe. Swap in the combined delegate only if the field still holds
                // the value read, otherwise retry with the newer value so concurrent subscriptions
                // are not lost.
                var handler3 = this.propertyChanged;

                do
                {
                    handler2 = handler3;

                    var handler4 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);

                    // CompareExchange returns the field's prior value. Equality with handler2
                    // means this thread's swap succeeded.
                    handler3 = Interlocked.CompareExchange(ref this.propertyChanged, handler4, handler2);
                } 
                while (handler3 != handler2);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler handler2;

                // Same compare-and-swap loop as add, using Delegate.Remove instead of
                // Delegate.Combine.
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
            // Copied to a local so the null check and the call use the same delegate when another
            // thread unsubscribes concurrently.
            var handler = this.propertyChanged;

            if (handler == null)
            {
                return;
            }

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

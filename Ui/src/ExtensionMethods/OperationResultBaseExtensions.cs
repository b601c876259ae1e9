namespace Ui.ExtensionMethods
{
    using System;

    using Common.Configurations;

    using Ui.Calibration.Models;
    using Ui.Enumerations;
    using Ui.Models;

    /// <summary>
    ///     Contains a number of extension methods operating on <see cref="OperationResultBase"/> objects to convert
    ///     those objects to a more specific object.
    /// </summary>
    public static class OperationResultBaseExtensions
    {
        /// <summary>
        ///     Deserializes an <see cref="OperationResultBase"/> into its respective object.
        /// </summary>
        /// <param name="source">
        ///     The serialized <see cref="OperationResultBase"/> object as a <see cref="string"/>.
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///     The <see cref="OperationResultBase"/> is an abstract class which can be inherited by other operation result
        ///     classes that represent the result of a service operation. This class is serialized, thus the source 
        ///     string cannot be deserialized into itself.
        /// </exception>
        /// <exception cref="NotImplementedException">
        ///     This is thrown when a new operation result class is created, and it needs to be added to this extension method.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     This is thrown if the <see cref="OperationResultBase"/> does not have a specific type that exists within
        ///     the <see cref="OperationType"/> enumeration.
        /// </exception>
        /// <returns>
        ///     An <see cref="OperationResultBase"/> object, of the specific type, derived from the provided string. 
        ///     For example, if an <see cref="OperationType"/> of the <see cref="OperationResultBase"/> object was
        ///     set to <see cref="OperationType.GantryAlignmentMove"/>, the method would return a 
        ///     <see cref="GantryAlignMoveOperationResult"/> object.
        /// </returns>
        public static OperationResultBase DeserializeOperationResult(this string source)
        {
            // The string is parsed twice. This first pass reads only the base type to learn
            // OperationType, then the matching case parses the same source again as the concrete
            // type. Each concrete class uses the same operation_result root, so either pass
            // accepts the same document.
            var baseOperationResult = SerializationOperations<OperationResultBase>.DeserializeFromXMLString(source);

            // Each new OperationType needs its own case here. Without one it falls to
            // NotImplementedException or ArgumentOutOfRangeException instead of returning a
            // result.
            switch (baseOperationResult.OperationType)
            {
                // Unknown means the type could not be identified, so the base object alone is not
                // returned.
                case OperationType.Unknown:
                    throw new InvalidOperationException();

                // This type has a value in the enumeration but no result class handled here, so
                // callers get an exception rather than a partial object.
                case OperationType.ConfigDumpForced:
                    throw new NotImplementedException();

                case OperationType.GantryAlignmentMove:
                    return SerializationOperations<GantryAlignMoveOperationResult>.DeserializeFromXMLString(source);

                case OperationType.GantryAlignmentCalc:
                    return SerializationOperations<GantryAlignCalcOperationResult>.DeserializeFromXMLString(source);

                // Reached for any enumeration value without a case, including numbers outside the
                // defined members.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}

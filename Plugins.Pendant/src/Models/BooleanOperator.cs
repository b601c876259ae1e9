using System.Collections.Generic;
using System.Linq;

namespace Plugins.Pendant.Models
{
    /// <summary>
    /// Combines a fixed number of flags with one operation, e.g. "any input has a validation
    /// error".
    /// </summary>
    public class BooleanOperator
    {
        public enum Operations
        {
            And,
            Or,
        }

        /// <summary>
        /// One flag of the operator.
        /// </summary>
        public class Input
        {
            public bool IsSet { get; set; }
        }

        private readonly Operations _operation;

        public List<Input> Inputs { get; }

        public bool Output
        {
            get { return _operation == Operations.And ? Inputs.All(x => x.IsSet) : Inputs.Any(x => x.IsSet); }
        }

        public BooleanOperator(int inputsCount, Operations operation)
        {
            _operation = operation;
            Inputs = Enumerable.Range(0, inputsCount).Select(x => new Input()).ToList();
        }
    }
}

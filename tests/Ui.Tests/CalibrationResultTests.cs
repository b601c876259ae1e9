using Common.Configurations;
using Ui.Calibration.Enums;
using Ui.Calibration.Models;
using Ui.Enumerations;
using Ui.ExtensionMethods;
using Ui.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// The calibration wizard's results as its view models read them from the controller's
    /// OperationResult. GantryAlignmentViewModel and StepsPerCalibrationViewModel register with
    /// MainCore in their constructors, and MainCore holds a WPF-typed field (_ProgressView), so
    /// they do not load under Mono: the steps-per-unit calculation itself
    /// (CalculateStepsPerUnit) and the G-code of the gantry measurements are not reached here.
    /// </summary>
    public class CalibrationResultTests
    {
        private const string Calc =
            "<operation_result><operation_type>GantryAlignmentCalc</operation_type><result>true</result>" +
            "<delta>0.35</delta><positive_side>true</positive_side></operation_result>";

        [Fact]
        public void TheGantryCorrectionForMadeUpDiagonalsIsRead()
        {
            var result = Assert.IsType<GantryAlignCalcOperationResult>(Calc.DeserializeOperationResult());

            Assert.True(result.Result);
            Assert.Equal(0.35, result.Delta);
            Assert.True(result.PositiveSide);
        }

        [Fact]
        public void AFinishedGantryMoveIsReadAsSuchAndAnUnknownResultIsRefused()
        {
            var move = Assert.IsType<GantryAlignMoveOperationResult>(
                ("<operation_result><operation_type>GantryAlignmentMove</operation_type><result>true</result>" +
                 "<finished>true</finished><next_stage>Second</next_stage></operation_result>").DeserializeOperationResult());

            Assert.True(move.Finished);
            Assert.Equal(CalibrationMoveStage.Second, move.NextStage);
            Assert.Throws<System.InvalidOperationException>(() =>
                "<operation_result><operation_type>Homing</operation_type></operation_result>".DeserializeOperationResult());
        }

        [Fact]
        public void TheControllerReplyToANewStepsPerUnitConfigTellsIfItWasApplied()
        {
            var applied = SerializationOperations<OperationResult>.DeserializeFromXMLString(
                "<operation_result><operation_type>ConfigDumpForced</operation_type><result>true</result></operation_result>");
            var refused = SerializationOperations<OperationResult>.DeserializeFromXMLString(
                "<operation_result><operation_type>ConfigDumpForced</operation_type><result>false</result></operation_result>");

            Assert.Equal(OperationType.ConfigDumpForced, applied.OperationType);
            Assert.True(applied.Result);
            Assert.False(refused.Result);
        }
    }
}

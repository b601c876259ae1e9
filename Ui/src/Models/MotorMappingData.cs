/*
 * Pairs a motor's id and name with the id and name of the axis it is mapped to, as a plain data
 * holder without change notification. The constructor fills all four values, and the setters let
 * them be reassigned later.
 */
namespace Ui.Models
{
    public class MotorMappingData
    {
        private int _motorId;
        private int _mappedAxisId;
        private string _motorName;
        private string _mappedAxisName;

        public string MappedAxisName
        {
            get => _mappedAxisName;
            set => _mappedAxisName = value;
        }

        public string MotorName
        {
            get => _motorName;
            set => _motorName = value;
        }

        public int MappedAxisID
        {
            get => _mappedAxisId;
            set => _mappedAxisId = value;
        }

        public int MotorId
        {
            get => _motorId;
            set => _motorId = value;
        }

        /// <summary>
        /// No argument is checked, so null names and any ids are stored as given.
        /// </summary>
        public MotorMappingData(int motorID, int mappedAxisID, string motorName, string mappedAxisName)
        {
            MotorId = motorID;
            MappedAxisID = mappedAxisID;
            MotorName = motorName;
            MappedAxisName = mappedAxisName;
        }
    }
}

/*
 * Decodes a packed binary state snapshot into pin and motor states. Parse stores the recipe signal
 * maps and the motor peripheral table in fields, ProcessData fills three arrays (analog values,
 * digital bits, per-motor flag arrays) from the buffer, and the builder methods then look values
 * up in those arrays by peripheral or function id to produce the PinStates result. The arrays
 * persist between calls: they are replaced when a buffer passes the header checks and emptied when
 * its section sizes disagree with the declared total.
 */
using System;
using System.Collections.Generic;
using Ui.IO.Models;
using Ui.Models;
using Ui.XmlConfiguration.Models;

namespace Ui.IO.Batching
{
    class StateDataParser
    {
        private Dictionary<string, SignalDescriptor> recipeInputs;
        private Dictionary<string, SignalDescriptor> recipeOutputs;

        /// <summary>
        /// One flag array per motor, indexed first by motor id and then by a motor function's id.
        /// </summary>
        private bool[][] activeMotors;

        private double[] analogInputs;

        /// <summary>
        /// Digital bits indexed by a signal descriptor's peripheral id; both input and output
        /// descriptors are looked up here.
        /// </summary>
        private bool[] dioInputs;

        /// <summary>
        /// Held as object and cast back to MotorPeriphs in GetMotorStates.
        /// </summary>
        private object motorPeriphs;

        internal StateDataParser()
        {
            // Starting with empty arrays makes every lookup return false or 0 until a buffer is
            // parsed.
            ResetData();
        }

        /// <summary>
        /// The fields must be assigned before ProcessData and the builder methods run, because the
        /// builders read the fields, not these parameters.
        /// </summary>
        internal PinStates Parse(byte[] stateData, List<MotorMappingData> instanceMotorMappings, Dictionary<string, SignalDescriptor> recipeInputs, Dictionary<string, SignalDescriptor> recipeOutputs, MotorPeriphs motorPeriphs)
        {
            this.recipeInputs = recipeInputs;
            this.recipeOutputs = recipeOutputs;
            this.motorPeriphs = motorPeriphs;

            ProcessData(stateData);

            List<InputSignalState> inputs = GetInputSignals();
            List<OutputSignalState> outputs = GetOutputSignals();
            List<MotorState> motors = GetMotorStates(instanceMotorMappings);
            return new PinStates(inputs, outputs, motors);
        }

        private void ProcessData(byte[] data)
        {
            uint totalSize;
            uint numBoolArrays;
            uint arraySize;
            uint numInputs;
            uint numAnalogs;
            uint boolWords;
            uint inputWords;
            uint endOfSizes;

            // Bytes 0 to 4 hold the counts, and the sections start after a two-word (8-byte)
            // header.
            int readPos = 8;

            if (data.Length < readPos)
            {
                return;
            }

            // totalSize is a count of 32-bit words, header included; a buffer shorter than the
            // header or than totalSize * 4 bytes is skipped and the arrays from the previous parse
            // remain.
            totalSize = data[0];
            if (totalSize * 4 > data.Length)
            {
                return;
            }

            numBoolArrays = data[1];

            arraySize = data[2];

            numInputs = data[3];

            numAnalogs = data[4];

            // Bit sections are padded to whole words. Example: 40 inputs give 2 words, 3 arrays of
            // 10 flags give 1 word, and with 4 analogs the total must be 2 + 4 + 2 + 1 = 9.
            inputWords = (numInputs + 31) / 32;
            boolWords = (numBoolArrays * arraySize + 31) / 32;
            endOfSizes = boolWords + inputWords + numAnalogs + 2;
            if (endOfSizes != totalSize)
            {
                ResetData();
                return;
            }

            // Sections follow one another in this order, so each parser returns the start position
            // for the next.
            readPos = ParseAInputs(data, readPos, numAnalogs);

            readPos = ParseDInputs(data, readPos, inputWords, numInputs);

            readPos = ParseBools(data, readPos, boolWords, numBoolArrays, arraySize);
        }

        private void ResetData()
        {
            analogInputs = new double[0];
            dioInputs = new bool[0];
            activeMotors = new bool[0][];
        }
        
        /// <summary>
        /// Flags of all arrays are packed as one continuous bit stream, array after array.
        /// </summary>
        private int ParseBools(byte[] data, int startingReadPos, uint numWords, uint numArrays, uint arraySize)
        {
            uint totalBools;
            long currArray;
            long currBool;

            totalBools = arraySize * numArrays;
            int readPos = startingReadPos;

            activeMotors = new bool[numArrays][];

            int i = 0;
            while (i < activeMotors.Length)
            {
                activeMotors[i] = new bool[arraySize];
                ++i;
            }
            
            currArray = 0;
            currBool = 0;
            while (currBool < totalBools)
            {
                // Example: with arraySize 10, bit 13 goes to array 1, index 3, read from byte
                // readPos + 1 with mask 1 << 5.
                currArray = currBool / arraySize;
                long @bool = currBool % arraySize;

                activeMotors[currArray][@bool] = (data[readPos + (int)(currBool / 8)] & (1 << (int)(currBool % 8))) != 0;

                ++currBool;
            }

            // Advances by the padded word count, not by the bits actually used.
            return readPos + (int)(numWords * 4);
        }

        private int ParseDInputs(byte[] data, int startingReadPos, uint numWords, uint numInputs)
        {
            int readPos = startingReadPos;

            dioInputs = new bool[numInputs];

            for (ulong i = 0; i < numInputs; ++i)
            {
                // Bits are taken least significant first within each byte.
                dioInputs[i] = (data[readPos + (int) (i / 8)] & (1 << (int) (i % 8))) != 0;
            }

            return readPos + (int)(numWords * 4);
        }

        private int ParseAInputs(byte[] data, int startingReadPos, uint numInputs)
        {
            int readPos = startingReadPos;

            analogInputs = new double[numInputs];

            for (int i = 0; i < (int)numInputs; ++i)
            {
                // Each value is a 4-byte float in machine byte order, widened to double.
                analogInputs[i] = BitConverter.ToSingle(data, readPos);
                readPos += sizeof(float);
            }

            return readPos;
        }

        private bool IsActive(int index)
        {
            // Ids beyond the parsed bit count read as inactive.
            return index < dioInputs.Length && dioInputs[index];
        }

        private bool IsActive(uint motor, int index)
        {
            // An unknown motor or a function id beyond that motor's array reads as inactive.
            return motor < activeMotors.Length && index < activeMotors[motor].Length && activeMotors[motor][index];
        }

        private double GetAnalogValue(int index)
        {
            if (index >= analogInputs.Length)
            {
                return 0;
            }

            return analogInputs[index];
        }

        private List<InputSignalState> GetInputSignals()
        {
            List<InputSignalState> inputStates = new List<InputSignalState>();

            foreach (KeyValuePair<string, SignalDescriptor> input in recipeInputs)
            {
                inputStates.Add(new InputSignalState(input.Value, IsActive(input.Value.PeriphInfo.Id)));
            }

            // Analog entries are identified by their position in the buffer, not by a recipe
            // descriptor.
            for (int i = 0; i < analogInputs.Length; ++i)
            {
                inputStates.Add(new InputSignalState(i, GetAnalogValue(i)));
            }

            return inputStates;
        }

        private List<OutputSignalState> GetOutputSignals()
        {
            List<OutputSignalState> outputStates = new List<OutputSignalState>();

            foreach (KeyValuePair<string, SignalDescriptor> output in recipeOutputs)
            {
                // Outputs use the same digital bit array as inputs, keyed by each descriptor's
                // peripheral id.
                outputStates.Add(new OutputSignalState(output.Value, IsActive(output.Value.PeriphInfo.Id)));
            }

            return outputStates;
        }

        private List<MotorState> GetMotorStates(IEnumerable<MotorMappingData> instanceMotorMappings)
        {
            List<MotorState> motorStates = new List<MotorState>();
            var motorFunctions = ((MotorPeriphs)motorPeriphs).Motors;

            foreach (MotorMappingData instanceHomeMotorMappingData in instanceMotorMappings)
            {
                // MotorId selects the motor's flag array and each named function's Id selects the
                // flag within it.
                motorStates.Add(new MotorState(instanceHomeMotorMappingData.MotorId
                    , instanceHomeMotorMappingData.MotorName
                    , instanceHomeMotorMappingData.MappedAxisID
                    , instanceHomeMotorMappingData.MappedAxisName
                    , IsActive((uint)instanceHomeMotorMappingData.MotorId, motorFunctions["MAINTAIN"].Id)
                    , IsActive((uint)instanceHomeMotorMappingData.MotorId, motorFunctions["MAINTAIN_SHUTDOWN"].Id)
                    , IsActive((uint)instanceHomeMotorMappingData.MotorId, motorFunctions["POSTMOVE_SHUTDOWN"].Id)
                    , IsActive((uint)instanceHomeMotorMappingData.MotorId, motorFunctions["PREMOVE_SHUTDOWN"].Id)
                    , IsActive((uint)instanceHomeMotorMappingData.MotorId, motorFunctions["ESETTLE"].Id)
                    , IsActive((uint)instanceHomeMotorMappingData.MotorId, motorFunctions["PREMOVE"].Id)
                    , IsActive((uint)instanceHomeMotorMappingData.MotorId, motorFunctions["POSTMOVE"].Id)));
            }

            return motorStates;
        }
    }
}

/*
 * Encodes a WHB04L display update as fixed bytes: work and machine coordinates for X, Y and Z,
 * four values passed as fro, sro, feed and spindle, a jog-step code and a units flag. The
 * constructor does all the work; each byte sits in its own private field behind a read-only
 * property, so the struct cannot change once built. Each coordinate is split into a 16-bit integer
 * part and a 16-bit fraction in ten-thousandths whose top bit holds the sign. Every 16-bit value
 * is stored as two bytes in BitConverter order.
 */
using System;

namespace Plugins.Pendant.XHCModule
{
    /// <summary>
    /// default(WHB04LOutputFrame) leaves every byte zero, including TxLenFrame; only the
    /// constructor writes 0x06 there.
    /// </summary>
    public struct WHB04LOutputFrame
    {
        //0x06
        private byte _txLenFrame;
        private byte _magicMajor;
        private byte _magicMinor;
        private byte _day;
        /// <summary>
        /// Each coordinate takes four fields: IntMajor and IntMinor hold bytes 0 and 1 of the
        /// truncated integer part, and DivMajor and DivMinor hold bytes 0 and 1 of the signed
        /// fraction word.
        /// </summary>
        private byte _xwcIntMajor;
        private byte _xwcIntMinor;
        private byte _xwcDivMajor;
        private byte _xwcDivMinor;
        private byte _ywcIntMajor;
        private byte _ywcIntMinor;
        private byte _ywcDivMajor;
        private byte _ywcDivMinor;
        private byte _zwcIntMajor;
        private byte _zwcIntMinor;
        private byte _zwcDivMajor;
        private byte _zwcDivMinor;
        /// <summary>
        /// Machine coordinates use the same four-byte layout as the work coordinates above.
        /// </summary>
        private byte _xmcIntMajor;
        private byte _xmcIntMinor;
        private byte _xmcDivMajor;
        private byte _xmcDivMinor;
        private byte _ymcIntMajor;
        private byte _ymcIntMinor;
        private byte _ymcDivMajor;
        private byte _ymcDivMinor;
        private byte _zmcIntMajor;
        private byte _zmcIntMinor;
        private byte _zmcDivMajor;
        private byte _zmcDivMinor;
        /// <summary>
        /// FRO, SRO, feed and spindle (Sov) hold whole numbers only: bytes 0 and 1 of the argument
        /// cast to ushort.
        /// </summary>
        private byte _froMajor;
        private byte _froMinor;
        private byte _sroMajor;
        private byte _sroMinor;
        private byte _feedMajor;
        private byte _feedMinor;
        private byte _sovMajor;
        private byte _sovMinor;
        /// <summary>
        /// Holds one of the step codes chosen by the constructor's switch.
        /// </summary>
        private byte _multiplier;
        /// <summary>
        /// 0x80 when units was 1, otherwise 0x00.
        /// </summary>
        private byte _measure;
        //0x00
        private byte _na1;
        private byte _na2;
        private byte _na3;
        private byte _na4;
        private byte _na5;
        #region Public Acceptors
        /// <summary>
        /// Read-only accessors, one per byte; none of them computes anything, so each returns what
        /// the constructor stored.
        /// </summary>
        public byte TxLenFrame
        {
            get
            {
                return this._txLenFrame;
            }
        }
        public byte MagicMajor
        {
            get
            {
                return this._magicMajor;
            }
        }
        public byte MagicMinor
        {
            get
            {
                return this._magicMinor;
            }
        }
        public byte Day
        {
            get
            {
                return this._day;
            }
        }
        /// <summary>
        /// On little-endian machines IntMajor is the low byte of the integer part and IntMinor the
        /// high byte; for example, 300 (0x012C) gives 0x2C, then 0x01.
        /// </summary>
        public byte XWCIntMajor
        {
            get
            {
                return this._xwcIntMajor;
            }
        }
        public byte XWCIntMinor
        {
            get
            {
                return this._xwcIntMinor;
            }
        }
        /// <summary>
        /// On little-endian machines DivMajor is the low byte of the fraction word and DivMinor the
        /// high byte, whose top bit is the sign.
        /// </summary>
        public byte XWCDivMajor
        {
            get
            {
                return this._xwcDivMajor;
            }
        }
        public byte XWCDivMinor
        {
            get
            {
                return this._xwcDivMinor;
            }
        }
        public byte YWCIntMajor
        {
            get
            {
                return this._ywcIntMajor;
            }
        }
        public byte YWCIntMinor
        {
            get
            {
                return this._ywcIntMinor;
            }
        }
        public byte YWCDivMajor
        {
            get
            {
                return this._ywcDivMajor;
            }
        }
        public byte YWCDivMinor
        {
            get
            {
                return this._ywcDivMinor;
            }
        }
        public byte ZWCIntMajor
        {
            get
            {
                return this._zwcIntMajor;
            }
        }
        public byte ZWCIntMinor
        {
            get
            {
                return this._zwcIntMinor;
            }
        }
        public byte ZWCDivMajor
        {
            get
            {
                return this._zwcDivMajor;
            }
        }
        public byte ZWCDivMinor
        {
            get
            {
                return this._zwcDivMinor;
            }
        }
        public byte XMCIntMajor
        {
            get
            {
                return this._xmcIntMajor;
            }
        }
        public byte XMCIntMinor
        {
            get
            {
                return this._xmcIntMinor;
            }
        }
        public byte XMCDivMajor
        {
            get
            {
                return this._xmcDivMajor;
            }
        }
        public byte XMCDivMinor
        {
            get
            {
                return this._xmcDivMinor;
            }
        }
        public byte YMCIntMajor
        {
            get
            {
                return this._ymcIntMajor;
            }
        }
        public byte YMCIntMinor
        {
            get
            {
                return this._ymcIntMinor;
            }
        }
        public byte YMCDivMajor
        {
            get
            {
                return this._ymcDivMajor;
            }
        }
        public byte YMCDivMinor
        {
            get
            {
                return this._ymcDivMinor;
            }
        }
        public byte ZMCIntMajor
        {
            get
            {
                return this._zmcIntMajor;
            }
        }
        public byte ZMCIntMinor
        {
            get
            {
                return this._zmcIntMinor;
            }
        }
        public byte ZMCDivMajor
        {
            get
            {
                return this._zmcDivMajor;
            }
        }
        public byte ZMCDivMinor
        {
            get
            {
                return this._zmcDivMinor;
            }
        }
        public byte FROMajor
        {
            get
            {
                return this._froMajor;
            }
        }
        public byte FROMinor
        {
            get
            {
                return this._froMinor;
            }
        }
        public byte SROMajor
        {
            get
            {
                return this._sroMajor;
            }
        }
        public byte SROMinor
        {
            get
            {
                return this._sroMinor;
            }
        }
        public byte FeedMajor
        {
            get
            {
                return this._feedMajor;
            }
        }
        public byte FeedMinor
        {
            get
            {
                return this._feedMinor;
            }
        }
        public byte SovMajor
        {
            get
            {
                return this._sovMajor;
            }
        }
        public byte SovMinor
        {
            get
            {
                return this._sovMinor;
            }
        }
        public byte Multiplier
        {
            get
            {
                return this._multiplier;
            }
        }
        public byte Measure
        {
            get
            {
                return this._measure;
            }
        }
        /// <summary>
        /// All five trailing bytes are 0x00 in a constructed frame.
        /// </summary>
        public byte NA1
        {
            get
            {
                return this._na1;
            }
        }
        public byte NA2
        {
            get
            {
                return this._na2;
            }
        }
        public byte NA3
        {
            get
            {
                return this._na3;
            }
        }
        public byte NA4
        {
            get
            {
                return this._na4;
            }
        }
        public byte NA5
        {
            get
            {
                return this._na5;
            }
        }
        #endregion
        /// <summary>
        /// Coordinates default to 0.0, step to Continuous and units to 0; magicMinor is the first
        /// parameter but is stored in the MagicMinor field by name, not by position.
        /// </summary>
        public WHB04LOutputFrame(byte magicMinor, byte magicMajor, byte dayNumber,
            double workX = 0.0d, double workY = 0.0d, double workZ = 0.0d,
            double machineX = 0.0d, double machineY = 0.0d, double machineZ = 0.0d,
            double fro = 0.0d, double sro = 0.0d, double feed = 0.0d,
            double spindle = 0.0d, JogStepDisplayMode step = JogStepDisplayMode.Continuous, byte units = 0)
        {
            // Each sign is taken from the original value before it is replaced by its absolute
            // value below, and is later ORed into the fraction word.
            bool isworkXNegative = false;
            bool isworkYNegative = false;
            bool isworkZNegative = false;
            bool isMachineXNegative = false;
            bool isMachineYNegative = false;
            bool isMachineZNegative = false;

            // -0.0 is not less than 0.0, so negative zero counts as positive and gets no sign bit.
            if (workX < 0.0)
            {
                isworkXNegative = true;
                workX = workX * -1;
            }
            else
            {
                isworkXNegative = false;
            }

            if (workY < 0.0)
            {
                isworkYNegative = true;
                workY = workY * -1;
            }
            else
            {
                isworkYNegative = false;
            }

            if (workZ < 0.0)
            {
                isworkZNegative = true;
                workZ = workZ * -1;
            }
            else
            {
                isworkZNegative = false;
            }

            if (machineX < 0.0)
            {
                isMachineXNegative = true;
                machineX = machineX * -1;
            }
            else
            {
                isMachineXNegative = false;
            }

            if (machineY < 0.0)
            {
                isMachineYNegative = true;
                machineY = machineY * -1;
            }
            else
            {
                isMachineYNegative = false;
            }

            if (machineZ < 0.0)
            {
                isMachineZNegative = true;
                machineZ = machineZ * -1;
            }
            else
            {
                isMachineZNegative = false;
            }


            // Math.Truncate drops the fraction of the now non-negative value, which must be below
            // 65536 to fit a ushort; for example, 1.5 gives 1.
            ushort xwcInt = (ushort)Math.Truncate(workX);
            ushort ywcInt = (ushort)Math.Truncate(workY);
            ushort zwcInt = (ushort)Math.Truncate(workZ);
            ushort xmcInt = (ushort)Math.Truncate(machineX);
            ushort ymcInt = (ushort)Math.Truncate(machineY);
            ushort zmcInt = (ushort)Math.Truncate(machineZ);

            // BitConverter.GetBytes returns the two bytes in the machine's byte order; on
            // little-endian systems index 0 is the low byte.
            byte[] xwcIntBytes = BitConverter.GetBytes(xwcInt);
            byte[] ywcIntBytes = BitConverter.GetBytes(ywcInt);
            byte[] zwcIntBytes = BitConverter.GetBytes(zwcInt);
            byte[] xmcIntBytes = BitConverter.GetBytes(xmcInt);
            byte[] ymcIntBytes = BitConverter.GetBytes(ymcInt);
            byte[] zmcIntBytes = BitConverter.GetBytes(zmcInt);


            // Fraction in ten-thousandths: the value times 10000 minus its integer part times
            // 10000, cast to ushort, which drops any digits past the fourth decimal. For example,
            // 1.5 gives 15000 − 10000 = 5000. The result stays below 10000, so bit 15 is free for
            // the sign.
            ushort xwcDiv = (ushort)((workX * 10000) - (Math.Truncate(workX) * 10000));
            ushort ywcDiv = (ushort)((workY * 10000) - (Math.Truncate(workY) * 10000));
            ushort zwcDiv = (ushort)((workZ * 10000) - (Math.Truncate(workZ) * 10000));
            ushort xmcDiv = (ushort)((machineX * 10000) - (Math.Truncate(machineX) * 10000));
            ushort ymcDiv = (ushort)((machineY * 10000) - (Math.Truncate(machineY) * 10000));
            ushort zmcDiv = (ushort)((machineZ * 10000) - (Math.Truncate(machineZ) * 10000));

            // The sign goes into bit 15 (32768 = 0x8000) of the fraction word, so -0.5 still shows
            // as negative although its integer part is 0. For example, -1.5 gives integer 1 and
            // fraction 5000 (0x1388), which becomes 0x9388 and is stored as 0x88, 0x93 on
            // little-endian machines.
            if (isworkXNegative)
            {
                xwcDiv = (ushort)(xwcDiv | 32768);
            }

            if (isworkYNegative)
            {
                ywcDiv = (ushort)(ywcDiv | 32768);
            }

            if (isworkZNegative)
            {
                zwcDiv = (ushort)(zwcDiv | 32768);
            }

            if (isMachineXNegative)
            {
                xmcDiv = (ushort)(xmcDiv | 32768);
            }

            if (isMachineYNegative)
            {
                ymcDiv = (ushort)(ymcDiv | 32768);
            }

            if (isMachineZNegative)
            {
                zmcDiv = (ushort)(zmcDiv | 32768);
            }

            byte[] xwcDivzBytes = BitConverter.GetBytes(xwcDiv);
            byte[] ywcDivzBytes = BitConverter.GetBytes(ywcDiv);
            byte[] zwcDivzBytes = BitConverter.GetBytes(zwcDiv);
            byte[] xmcDivzBytes = BitConverter.GetBytes(xmcDiv);
            byte[] ymcDivzBytes = BitConverter.GetBytes(ymcDiv);
            byte[] zmcDivzBytes = BitConverter.GetBytes(zmcDiv);


            // These four get no sign or fraction handling: the cast drops the fractional part, so
            // 99.7 becomes 99.
            ushort froInt = (ushort)fro;
            ushort sroInt = (ushort)sro;
            ushort feedInt = (ushort)feed;
            ushort sovInt = (ushort)spindle;
            byte[] froIntzBytes = BitConverter.GetBytes(froInt);
            byte[] sroIntzBytes = BitConverter.GetBytes(sroInt);
            byte[] feedIntzBytes = BitConverter.GetBytes(feedInt);
            byte[] sovIntzBytes = BitConverter.GetBytes(sovInt);

            // The first byte is the constant 0x06; the assignments after it copy index 0 of each
            // byte pair into the Major field and index 1 into the Minor field.
            this._txLenFrame = 0x06;
            this._magicMajor = magicMajor;
            this._magicMinor = magicMinor;
            this._day = dayNumber;
            this._xwcIntMajor = xwcIntBytes[0];
            this._xwcIntMinor = xwcIntBytes[1];
            this._ywcIntMajor = ywcIntBytes[0];
            this._ywcIntMinor = ywcIntBytes[1];
            this._zwcIntMajor = zwcIntBytes[0];
            this._zwcIntMinor = zwcIntBytes[1];
            this._xmcIntMajor = xmcIntBytes[0];
            this._xmcIntMinor = xmcIntBytes[1];
            this._ymcIntMajor = ymcIntBytes[0];
            this._ymcIntMinor = ymcIntBytes[1];
            this._zmcIntMajor = zmcIntBytes[0];
            this._zmcIntMinor = zmcIntBytes[1];
            this._xwcDivMajor = xwcDivzBytes[0];
            this._xwcDivMinor = xwcDivzBytes[1];
            this._ywcDivMajor = ywcDivzBytes[0];
            this._ywcDivMinor = ywcDivzBytes[1];
            this._zwcDivMajor = zwcDivzBytes[0];
            this._zwcDivMinor = zwcDivzBytes[1];
            this._xmcDivMajor = xmcDivzBytes[0];
            this._xmcDivMinor = xmcDivzBytes[1];
            this._ymcDivMajor = ymcDivzBytes[0];
            this._ymcDivMinor = ymcDivzBytes[1];
            this._zmcDivMajor = zmcDivzBytes[0];
            this._zmcDivMinor = zmcDivzBytes[1];
            this._froMajor = froIntzBytes[0];
            this._froMinor = froIntzBytes[1];
            this._sroMajor = sroIntzBytes[0];
            this._sroMinor = sroIntzBytes[1];
            this._feedMajor = feedIntzBytes[0];
            this._feedMinor = feedIntzBytes[1];
            this._sovMajor = sovIntzBytes[0];
            this._sovMinor = sovIntzBytes[1];
            // Maps each JogStepDisplayMode to a fixed code byte; the codes are not consecutive (0,
            // 1, 3, 8, 10, 11).
            switch (step)
            {
                case JogStepDisplayMode.Continuous:
                    {
                        this._multiplier = 0x00; //CT
                        break;
                    }
                case JogStepDisplayMode.One:
                    {
                        this._multiplier = 0x01;
                        break;
                    }
                case JogStepDisplayMode.Ten:
                    {
                        this._multiplier = 0x03;
                        break;
                    }
                case JogStepDisplayMode.Hundred:
                    {
                        this._multiplier = 0x08;
                        break;
                    }
                case JogStepDisplayMode.Thousand:
                    {
                        this._multiplier = 10;
                        break;
                    }
                case JogStepDisplayMode.MPG:
                    {
                        this._multiplier = 11;
                        break;
                    }
                // Any other enum value falls back to 0x00, the same code as Continuous.
                default:
                    {
                        this._multiplier = 0x00;
                        break;
                    }
            }
            // Only exactly 1 sets 0x80; 0, 2 or any other value gives 0x00.
            if (units == 1)
            {
                this._measure = 0x80;
            }
            else
            {
                this._measure = 0x00;
            }
            // The trailing bytes are always zero.
            this._na1 = 0x00;
            this._na2 = 0x00;
            this._na3 = 0x00;
            this._na4 = 0x00;
            this._na5 = 0x00;
        }
    }
}

using System;

namespace Visualization.Deserialization.Structures
{
    /// <summary>
    /// Traverse is a rapid move; any other value is a cutting (feed) move.
    /// </summary>
    public enum InterpType : byte
    {
        INTERP_TYPE_TRAVERSE = 0,
        INTERP_TYPE_FEED = 1
    }

    public enum CurveBaseTypeID : byte
    {
        ITEM_LINEAR = 0,
        ITEM_CIRCLE = 1,
        ITEM_SPLINE = 2
    }

    /// <summary>
    /// One motion record of the loaded model, read in place from LoadedModel.dataArray at
    /// LoadedModel.offsetsCmdTraj[num]. Only num is stored, so changing num moves to another record.
    /// Record layout, little-endian, the same for the server that sends it:
    ///   0  ushort    Size, the whole record in bytes
    ///   2  byte      CurveBaseTypeID
    ///   3  byte      InterpType
    ///   4  uint      ID, the program block the move belongs to
    ///   8  3 floats  Start
    ///  20  3 floats  End
    /// ITEM_LINEAR ends there (Size 32). ITEM_CIRCLE adds the Center at 32 and the unit Normal at
    /// 44 (Size 56): the arc turns anticlockwise about Normal from Start to End, a full turn when
    /// they meet, and a change along Normal is spread evenly (a helix). ITEM_SPLINE adds two
    /// control points at 32 and 44 (Size 56): a cubic Bezier curve from Start to End.
    /// </summary>
    public struct CmdTrajectory
    {
        public int num;

        public CmdTrajectory(int num)
        {
            this.num = num;
        }

        public int Size => BitConverter.ToUInt16(Read(0, 2), 0);

        public CurveBaseTypeID curveBaseTypeID => (CurveBaseTypeID)Read(2, 1)[0];

        public InterpType interpType => (InterpType)Read(3, 1)[0];

        public uint ID => BitConverter.ToUInt32(Read(4, 4), 0);

        public Vector3 Start => ReadVector(8);

        public Vector3 End => ReadVector(20);

        /// <summary>
        /// True when bytesAvailable, counted from the record's start, hold the whole record.
        /// </summary>
        public bool IsCompleted(int bytesAvailable)
        {
            return bytesAvailable >= 2 && bytesAvailable >= Size;
        }

        /// <summary>
        /// The point at t along the move, from Start at 0 to End at 1.
        /// </summary>
        public Vector3 Point(float t)
        {
            Vector3 s = Start;
            Vector3 e = End;
            switch (curveBaseTypeID)
            {
                case CurveBaseTypeID.ITEM_CIRCLE:
                    {
                        Vector3 c = ReadVector(32);
                        Vector3 n = ReadVector(44);
                        Vector3 a0 = Sub(s, c);
                        Vector3 a1 = Sub(e, c);
                        float h0 = Dot(a0, n);
                        float h1 = Dot(a1, n);
                        // The radius vectors in the arc's plane; the angle between them is taken
                        // anticlockwise about n, so an arc that ends where it starts is a full turn.
                        a0 = Sub(a0, Scale(n, h0));
                        a1 = Sub(a1, Scale(n, h1));
                        Vector3 b0 = Cross(n, a0);
                        double angle = Math.Atan2(Dot(b0, a1), Dot(a0, a1));
                        if (angle <= 0)
                            angle += 2 * Math.PI;
                        float cos = (float)Math.Cos(angle * t);
                        float sin = (float)Math.Sin(angle * t);
                        return Add(Add(c, Add(Scale(a0, cos), Scale(b0, sin))), Scale(n, h0 + (h1 - h0) * t));
                    }
                case CurveBaseTypeID.ITEM_SPLINE:
                    {
                        float u = 1 - t;
                        Vector3 p = Add(Scale(s, u * u * u), Scale(ReadVector(32), 3 * u * u * t));
                        return Add(p, Add(Scale(ReadVector(44), 3 * u * t * t), Scale(e, t * t * t)));
                    }
                default:
                    return Add(s, Scale(Sub(e, s), t));
            }
        }

        private byte[] Read(int offset, int count)
        {
            return LoadedModel.dataArray.GetBytes(LoadedModel.offsetsCmdTraj[num] + offset, count);
        }

        private Vector3 ReadVector(int offset)
        {
            byte[] bytes = Read(offset, 12);
            return new Vector3(BitConverter.ToSingle(bytes, 0), BitConverter.ToSingle(bytes, 4), BitConverter.ToSingle(bytes, 8));
        }

        private static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        private static Vector3 Sub(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        private static Vector3 Scale(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);

        private static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        private static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
}

using System;
using System.IO;
using System.Linq;
using System.Threading;
using Visualization.Deserialization;
using Visualization.Deserialization.Structures;
using Xunit;

namespace VisualizationControl.Tests
{
    /// <summary>The model is one shared LoadedModel, so these tests run one after another.</summary>
    public class VisualizationTests
    {
        /// <summary>Model info flagging both bounds, then the records in the CmdTrajectory layout.</summary>
        private static MemoryStream Model(int records, Action<BinaryWriter, int> record)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(new byte[] { 0, 1, 1, 0 });
            foreach (float f in new float[] { -1, -2, -3, 10, 20, 30, 0, 0, 0, 10, 20, 5 })
                w.Write(f);
            for (int i = 0; i < records; i++)
                record(w, i);
            ms.Position = 0;
            return ms;
        }

        private static void Record(BinaryWriter w, CurveBaseTypeID type, InterpType interp, uint id, params float[] points)
        {
            w.Write((ushort)(8 + points.Length * 4));
            w.Write((byte)type);
            w.Write((byte)interp);
            w.Write(id);
            foreach (float f in points)
                w.Write(f);
        }

        private static void Line(BinaryWriter w, uint id) =>
            Record(w, CurveBaseTypeID.ITEM_LINEAR, InterpType.INTERP_TYPE_FEED, id, 0, 0, 0, id, 0, 0);

        private static void AssertPoint(Vector3 p, float x, float y, float z)
        {
            Assert.Equal(x, p.x, 4);
            Assert.Equal(y, p.y, 4);
            Assert.Equal(z, p.z, 4);
        }

        [Fact]
        public void ModelStreamIsReadIntoTrajectories()
        {
            Stream loaded = null;
            Action<Stream> handler = s => loaded = s;
            Deserializer.DataLoaded += handler;
            MemoryStream stream = Model(3, (w, i) =>
            {
                if (i == 0)
                    Record(w, CurveBaseTypeID.ITEM_LINEAR, InterpType.INTERP_TYPE_TRAVERSE, 7, 0, 0, 0, 10, 0, 0);
                else if (i == 1) // half turn anticlockwise about +Z, rising 2 along Z
                    Record(w, CurveBaseTypeID.ITEM_CIRCLE, InterpType.INTERP_TYPE_FEED, 8, 10, 0, 0, 0, 0, 2, 5, 0, 0, 0, 0, 1);
                else
                    Record(w, CurveBaseTypeID.ITEM_SPLINE, InterpType.INTERP_TYPE_FEED, 9, 0, 0, 2, 4, 0, 2, 0, 4, 2, 4, 4, 2);
            });

            bool result = Deserializer.Load(stream, () => false);
            Deserializer.DataLoaded -= handler;

            Assert.True(result);
            Assert.Same(stream, loaded);
            Assert.Equal(3, LoadedModel.itemsLoaded);
            Assert.Equal(30, LoadedModel.data.modelInfoFromServer.maxZ);
            Assert.Equal(5, LoadedModel.data.modelInfoFromServer.noTr_maxZ);
            var line = new CmdTrajectory(0);
            Assert.Equal(InterpType.INTERP_TYPE_TRAVERSE, line.interpType);
            Assert.Equal(7u, line.ID);
            AssertPoint(line.Point(0.5f), 5, 0, 0);
            var arc = new CmdTrajectory(1);
            Assert.Equal(CurveBaseTypeID.ITEM_CIRCLE, arc.curveBaseTypeID);
            Assert.Equal(56, arc.Size);
            AssertPoint(arc.Point(0.5f), 5, 5, 1);
            AssertPoint(arc.Point(1), 0, 0, 2);
            var spline = new CmdTrajectory(2);
            AssertPoint(spline.Start, 0, 0, 2);
            AssertPoint(spline.Point(0.5f), 2, 3, 2);
        }

        [Fact]
        public void ArcEndingAtItsStartIsAFullTurn()
        {
            Deserializer.Load(Model(1, (w, i) =>
                Record(w, CurveBaseTypeID.ITEM_CIRCLE, InterpType.INTERP_TYPE_FEED, 1, 1, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, -1)), () => false);

            AssertPoint(new CmdTrajectory(0).Point(0.25f), 0, -1, 0);
        }

        [Fact]
        public void RecordsSplitAcrossReadsAndFragmentsAreAllLoaded()
        {
            // 20000 records of 56 bytes span 64 KB reads and 1 MB fragments at odd offsets.
            Deserializer.Load(Model(20000, (w, i) =>
                Record(w, CurveBaseTypeID.ITEM_SPLINE, InterpType.INTERP_TYPE_FEED, (uint)i, i, 0, 0, i + 1, 0, 0, i, 1, 0, i, 2, 0)), () => false);

            Assert.Equal(20000, LoadedModel.itemsLoaded);
            Assert.All(Enumerable.Range(0, 20000).Where(i => i % 1170 == 0), i =>
            {
                var item = new CmdTrajectory(i);
                Assert.Equal((uint)i, item.ID);
                AssertPoint(item.End, i + 1, 0, 0);
            });
        }

        [Fact]
        public void CanceledLoadDropsTheModelAndRaisesNothing()
        {
            bool raised = false;
            Action<Stream> handler = s => raised = true;
            Deserializer.DataLoaded += handler;

            bool result = Deserializer.Load(Model(5, (w, i) => Line(w, (uint)i)), () => true);
            Deserializer.DataLoaded -= handler;

            Assert.False(result);
            Assert.False(raised);
            Assert.Equal(0, LoadedModel.itemsLoaded);
        }

        [Fact]
        public void SoftLimitsAreExceededOnlyWhenTheModelLeavesTheBox()
        {
            var model = new ModelInfo { minX = -1, minY = -2, minZ = -3, maxX = 10, maxY = 20, maxZ = 30 };
            var limits = new SoftLimits { MinX = -1, MaxX = 10, MinY = -2, MaxY = 20, MinZ = -3, MaxZ = 30 };

            Assert.False(limits.AreExceededBy(model));
            foreach (Func<SoftLimits, SoftLimits> shrink in new Func<SoftLimits, SoftLimits>[]
            {
                l => { l.MinX = 0; return l; }, l => { l.MaxX = 9; return l; },
                l => { l.MinY = 0; return l; }, l => { l.MaxY = 19; return l; },
                l => { l.MinZ = 0; return l; }, l => { l.MaxZ = 29; return l; },
            })
                Assert.True(shrink(limits).AreExceededBy(model));
        }

        [Fact]
        public void TrackFindsTheFirstItemOfAnIdOrOfTheNextId()
        {
            // Blocks 3, 3, 1, 6: ids 0, 2, 4 and 5 are absent.
            uint[] ids = { 3, 3, 1, 6 };
            Deserializer.Load(Model(ids.Length, (w, i) => Line(w, ids[i])), () => false);
            var track = new TrackManager();
            track.PrecalcThresholds(Enumerable.Range(0, ids.Length).Select(i => new CmdTrajectory(i)), CancellationToken.None);

            CmdTrajectory found;
            Assert.True(track.FindItemById(3, out found));
            Assert.Equal(0, found.num);
            Assert.Equal(new[] { 0, 1 }, track.FindAllItemsById(3).Select(x => x.num).OrderBy(n => n));
            Assert.True(track.FindItemById(4, out found));
            Assert.Equal(3, found.num);
            Assert.True(track.FindItemById(0, out found));
            Assert.Equal(2, found.num);
            Assert.False(track.FindItemById(7, out found));
            Assert.False(track.FindItemById(-1, out found));
            Assert.Empty(track.FindAllItemsById(2));
        }
    }
}

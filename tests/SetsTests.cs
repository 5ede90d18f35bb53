/*
 * Tests the index sets that shape model items: how Set.Make builds them, row-major strides and key
 * and name conversion, rank rules that ignore size-1 dimensions, slicing of dimensional,
 * integer-range, string and product sets, and the errors raised for bad slices and indices. A
 * second class captures what the Debug printer writes to the console.
 */
using System;
using System.Globalization;
using System.IO;
using evnerel.fusion;
using Xunit;

namespace evnerel.Tests
{
    public class SetsTests
    {
        [Fact]
        public void MakeFormsGiveShapeAndSize()
        {
            // A single int gives an IntSet, and the size is the product of the dimensions, e.g.
            // 2*3*4 = 24.
            Set a = Set.Make(5), b = Set.Make(2, 3), c = Set.Make(2, 3, 4), d = Set.Make(new[] { 4, 1, 2 });
            Assert.IsType<IntSet>(a);
            Assert.Equal((1, 5L), (a.Nd, a.GetSize()));
            Assert.Equal((2, 6L, 2, 3), (b.Nd, b.GetSize(), b.Dim(0), b.Dim(1)));
            Assert.Equal((3, 24L, 4), (c.Nd, c.GetSize(), c.Dim(2)));
            Assert.Equal((3, 8L, 4, 1, 2), (d.Nd, d.GetSize(), d.Dim(0), d.Dim(1), d.Dim(2)));
            Assert.Equal(1, b.Dim(7)); // dimensions beyond Nd are trivial
        }

        [Fact]
        public void StridesKeysAndNamesAreRowMajor()
        {
            Set s = Set.Make(2, 3, 4);
            // Each stride is the product of the later dimensions: 3*4 = 12, then 4, then 1.
            Assert.Equal(new long[] { 12, 4, 1 }, new[] { s.Stride(0), s.Stride(1), s.Stride(2) });
            Assert.Equal(new[] { 1, 2, 3 }, s.Idxtokey(23));   // 1*12 + 2*4 + 3
            Assert.Equal(new[] { 0, 1, 2 }, s.Idxtokey(6));
            // 13 = 1*12 + 0*4 + 1 and 9 = 0*12 + 2*4 + 1; names join the key parts with commas and
            // no spaces.
            Assert.Equal("1,0,1", s.IndexToString(13));
            Assert.Equal("1,2,3", s.Getname(new[] { 1, 2, 3 }));
            Assert.Equal("0,2,1", s.Getname(9L));
            // Next returns the current flat index and advances, and AtEnd turns true after all six
            // indices of the 2x3 set.
            var cnt = new IndexCounter(Set.Make(2, 3));
            cnt.Inc(); cnt.Inc(); cnt.Inc(); cnt.Inc(); // Reset midway, then after a full pass: both start over at 0
            for (int pass = 0; pass < 2; pass++)
            {
                cnt.Reset();
                var seen = new System.Collections.Generic.List<long>();
                while (!cnt.AtEnd()) seen.Add(cnt.Next());
                Assert.Equal(new long[] { 0, 1, 2, 3, 4, 5 }, seen);
            }
        }

        [Fact]
        public void RealndCountsNontrivialDimensions()
        {
            // Counts dimensions larger than one, but the result is at least one, so the shape (1,
            // 1) has rank 1.
            Assert.Equal(1, Set.Make(7).Realnd());
            Assert.Equal(1, Set.Make(1, 3, 1).Realnd());
            Assert.Equal(2, Set.Make(2, 1, 3).Realnd());
            Assert.Equal(1, Set.Make(1, 1).Realnd());
            Assert.Equal(3, Set.Make(2, 3, 4).Realnd());
        }

        [Fact]
        public void CompareIgnoresTrivialDimensionsOnly()
        {
            // Sets match when their dimension lists agree after size-1 dimensions are dropped; an
            // equal size alone is not enough.
            Assert.True(Set.Make(3, 4).Compare(Set.Make(new[] { 1, 3, 1, 4 })));
            Assert.True(Set.Make(new[] { 3, 1 }).Compare(Set.Make(3)));
            Assert.False(Set.Make(3, 4).Compare(Set.Make(4, 3)));    // same size, other order
            Assert.False(Set.Make(12).Compare(Set.Make(3, 4)));      // same size, other rank
            Assert.False(Set.Make(3, 4).Compare(Set.Make(3, 5)));
        }

        [Fact]
        public void NDSetSlices()
        {
            // Each dimension's first bound is inclusive and its last is exclusive, so rows 1..2
            // and columns 0..1 give a 2x2 set; equal bounds give an empty slice rather than an
            // error.
            Set s = Set.Make(3, 4).Slice(new[] { 1, 0 }, new[] { 3, 2 });
            Assert.Equal((2, 4L, 2, 2), (s.Nd, s.GetSize(), s.Dim(0), s.Dim(1)));
            Set t = Set.Make(new[] { 5 }).Slice(1, 4);
            Assert.Equal((1, 3L), (t.Nd, t.GetSize()));
            Assert.Equal(0L, Set.Make(3, 4).Slice(new[] { 2, 1 }, new[] { 2, 4 }).GetSize());
        }

        [Fact]
        public void IntSetSlicesRelativeToItsRange()
        {
            // Getidx maps a member to its position, and Slice takes positions, so positions 1..2
            // of {2,3,4,5} are 3 and 4, which then sit at positions 0 and 1.
            var s = new IntSet(2, 6);   // {2,3,4,5}
            Assert.Equal(4L, s.GetSize());
            Assert.Equal(3, s.Getidx(5));
            var t = (IntSet)s.Slice(1, 3); // {3,4}
            Assert.Equal(2L, t.GetSize());
            Assert.Equal(0, t.Getidx(3));
            Assert.Equal(1, t.Getidx(4));
            Assert.Equal(2L, s.Slice(new[] { 2 }, new[] { 4 }).GetSize());
        }

        [Fact]
        public void StringSetNamesAndSlices()
        {
            Set s = Set.Make(new[] { "a", "b", "c" });
            Assert.IsType<StringSet>(s);
            Assert.Equal((1, 3L, 3), (s.Nd, s.GetSize(), s.Dim(0)));
            Assert.Equal("b", s.IndexToString(1));
            Assert.Equal("c", s.Getname(new[] { 2 }));
            Assert.Equal("{'b','c'}", s.Slice(1, 3).ToString());
            Assert.Equal("{'a'}", s.Slice(new[] { 0 }, new[] { 1 }).ToString());
            Assert.Equal("{}", s.Slice(1, 1).ToString());
        }

        [Fact]
        public void ProductSetConcatenatesDimensionsAndNames()
        {
            // With strides 6, 3, 1, each factor's key part is named by that factor's own names.
            Set p = Set.Make(Set.Make(new[] { "x", "y" }), Set.Make(2, 3));
            Assert.IsType<ProductSet>(p);
            Assert.Equal((3, 12L, 2, 2, 3), (p.Nd, p.GetSize(), p.Dim(0), p.Dim(1), p.Dim(2)));
            Assert.Equal("y,0,1", p.IndexToString(7));   // key (1,0,1)
            Assert.Equal("x,1,2", p.IndexToString(5));   // key (0,1,2)

            // Strides 12, 4, 1 split 23 into the key (1, 2, 3), named 1, w and 3.
            Set q = Set.Make(new Set[] { Set.Make(2), Set.Make(new[] { "u", "v", "w" }), Set.Make(4) });
            Assert.Equal((3, 24L), (q.Nd, q.GetSize()));
            Assert.Equal("1,w,3", q.IndexToString(23));
        }

        [Fact]
        public void SliceErrors()
        {
            Set nd = Set.Make(3, 4);
            Assert.Throws<SliceError>(() => nd.Slice(new[] { 0 }, new[] { 1 }));           // rank mismatch
            Assert.Throws<SliceError>(() => nd.Slice(new[] { 0, 0 }, new[] { 4, 1 }));     // past the end
            Assert.Throws<SliceError>(() => nd.Slice(new[] { 2, 0 }, new[] { 1, 1 }));     // last < first
            Assert.Throws<SliceError>(() => nd.Slice(0, 1));                                // 1-d slice of a 2-d set
            Assert.Throws<SliceError>(() => new IntSet(2, 6).Slice(0, 5));
            Assert.Throws<SliceError>(() => new IntSet(4).Slice(new[] { 0, 0 }, new[] { 1, 1 }));
            Assert.Throws<SliceError>(() => Set.Make(new[] { "a", "b" }).Slice(1, 3));
            Assert.Throws<SliceError>(() => Set.Make(new[] { 2, -1 }));                     // negative size
        }

        [Fact]
        public void IndexErrors()
        {
            Set nd = Set.Make(2, 3);
            Assert.Throws<IndexError>(() => nd.Getname(new[] { 2, 0 }));
            Assert.Throws<IndexError>(() => nd.Getname(new[] { 0, 3 }));
            Assert.Throws<IndexError>(() => nd.Getname(new[] { -1, 0 }));
            Assert.Throws<DimensionError>(() => nd.Getname(new[] { 0 }));
            Assert.Throws<IndexError>(() => new IntSet(2, 6).Getidx(6));
            Assert.Throws<IndexError>(() => new IntSet(2, 6).Getidx(1));
            Assert.Throws<IndexError>(() => Set.Make(4).Dim(-1));
            Assert.Throws<IndexError>(() => Set.Make(new[] { "a" }).Getname(new[] { 0, 0 }));
        }
    }

    /// <summary>
    /// Console.Out and the current culture are process-wide, so this test runs in the Console
    /// collection and restores both in finally, even when printing throws.
    /// </summary>
    [Collection("Console")]
    public class SetsTestsDebugOutput
    {
        [Fact]
        public void PrintsValuesAndArraysToConsole()
        {
            TextWriter saved = Console.Out;
            CultureInfo culture = CultureInfo.CurrentCulture;
            var sw = new StringWriter();
            try
            {
                // The invariant culture makes 2.5 print with a period on any machine.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                Console.SetOut(sw);
                Debug.O().P("n=").P(3).P(4L).P(2.5).P(false)
                    .P(new[] { 1, 2 }).P(new[] { 0.5 }).P(new long[0]).P((double[])null).Lf();
            }
            finally
            {
                Console.SetOut(saved);
                CultureInfo.CurrentCulture = culture;
            }
            // P appends values with no separator, arrays as bracketed comma lists, an empty array
            // as [] and a null array as <null>; Lf ends the line.
            Assert.Equal("n=342.5false[ 1,2 ][ 0.5 ][]<null>" + Environment.NewLine, sw.ToString());
        }
    }
}

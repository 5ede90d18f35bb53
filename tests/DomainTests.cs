/*
 * Checks which domain factories produce a shape that Symmetric() accepts, and which bound
 * combinations InRange refuses. The theory data pass each factory as a delegate, so one test body
 * runs over every overload, and a string label names the case that fails. Errors are asserted by
 * type. Record.Exception with an is-test accepts types derived from the error class, while
 * Assert.Throws requires the exact type named.
 */
using System;
using evnerel.fusion;
using Xunit;

namespace evnerel.Tests
{
    // Domain shapes and bounds are not public; the shape shows through Symmetric(),
    // which accepts only unshaped or square two-dimensional domains, and the cone axis through GetAxis().
    public class DomainTests
    {
        /// <summary>
        /// Sq is a 2x2 matrix of ones. Wide is a 2x3 sparse matrix holding a single 1.0 at (0, 2),
        /// so its shape stays non-square even though most of its entries are implicit zeros.
        /// </summary>
        static readonly Matrix Sq = Matrix.Dense(2, 2, 1.0), Wide = Matrix.Sparse(2, 3, new[] { 0 }, new[] { 2 }, new[] { 1.0 });

        /// <summary>
        /// Each factory here yields either no shape or a square two-dimensional one: 3x3, 2x2 from
        /// an int[] or from a 2x2 array, 2x2 with a 4-element array, and the 3x3 identity.
        /// </summary>
        public static TheoryData<string, Func<LinearDomain>> SquareLinear => new TheoryData<string, Func<LinearDomain>>
        {
            { "scalar", () => Domain.GreaterThan(1.0) },
            { "b,m,n", () => Domain.LessThan(1.0, 3, 3) },
            { "b,int[]", () => Domain.EqualsTo(1.0, new[] { 2, 2 }) },
            { "double[,]", () => Domain.GreaterThan(new double[,] { { 1, 2 }, { 3, 4 } }) },
            { "double[],int[]", () => Domain.LessThan(new double[] { 1, 2, 3, 4 }, new[] { 2, 2 }) },
            { "dense", () => Domain.EqualsTo(Sq) },
            { "sparse", () => Domain.GreaterThan(Matrix.Eye(3)) },
            { "free", () => Domain.Unbounded() },
            { "free m,n", () => Domain.Unbounded(2, 2) },
        };

        /// <summary>
        /// Each factory here yields a one-dimensional, a non-square two-dimensional or a
        /// three-dimensional shape. A 4-element array given without a shape stays one-dimensional
        /// and is not read as 2x2.
        /// </summary>
        public static TheoryData<string, Func<LinearDomain>> NonSquareLinear => new TheoryData<string, Func<LinearDomain>>
        {
            { "b,n", () => Domain.GreaterThan(1.0, 3) },
            { "b,m,n", () => Domain.LessThan(1.0, 2, 3) },
            { "b,int[] 3-d", () => Domain.EqualsTo(1.0, new[] { 2, 2, 2 }) },
            { "double[]", () => Domain.GreaterThan(new double[] { 1, 2, 3, 4 }) },
            { "double[,]", () => Domain.LessThan(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }) },
            { "sparse", () => Domain.EqualsTo(Wide) },
            { "free n", () => Domain.Unbounded(4) },
            { "free int[]", () => Domain.Unbounded(new[] { 3, 2 }) },
        };

        [Theory, MemberData(nameof(SquareLinear))]
        public void LinearDomainWithSquareOrNoShapeCanBeSymmetric(string form, Func<LinearDomain> make)
        {
            // make() is called twice so that the static form and the chained form each start from
            // a new domain. The chain also shows that Symmetric can be combined with Sparse and
            // Integral, both before and after it.
            Assert.True(Domain.Symmetric(make()) != null && make().Sparse().Integral().Symmetric().Integral() != null, form);
        }

        [Theory, MemberData(nameof(NonSquareLinear))]
        public void LinearDomainWithOtherShapeCannotBeSymmetric(string form, Func<LinearDomain> make)
        {
            // Record.Exception returns null when nothing is thrown, which fails the is-test. It
            // accepts any type derived from DimensionError.
            Assert.True(Record.Exception(() => Domain.Symmetric(make())) is DimensionError, form);
        }

        [Fact]
        public void RangeAndBinaryShapes()
        {
            // Scalar bounds give no shape. A matrix bound gives its own 2x2 shape, whether it is
            // the lower or the upper bound.
            Assert.NotNull(Domain.Symmetric(Domain.InRange(0.0, 1.0)));
            Assert.NotNull(Domain.Symmetric(Domain.InRange(Sq, Matrix.Dense(2, 2, 3.0))));
            Assert.NotNull(Domain.Symmetric(Domain.InRange(0.0, Sq)));
            Assert.NotNull(Domain.Binary(2, 2).Symmetric());
            Assert.NotNull(Domain.Binary(new[] { 3, 3 }).Symmetric());
            Assert.NotNull(Domain.Binary().Symmetric());
            // Assert.Throws matches the exact type, so these calls must throw
            // evnerel.fusion.DimensionError itself. Vector bounds, even of length 4, and Binary
            // with one dimension make one-dimensional shapes. A vector next to a scalar bound
            // keeps the vector's shape.
            Assert.Throws<DimensionError>(() => Domain.Symmetric(Domain.InRange(new[] { 0.0, 0.0 }, new[] { 1.0, 1.0 })));
            Assert.Throws<DimensionError>(() => Domain.InRange(new[] { 0.0, 0.0 }, 1.0).Symmetric());
            Assert.Throws<DimensionError>(() => Domain.InRange(0.0, new[] { 1.0, 1.0, 1.0, 1.0 }).Symmetric());
            Assert.Throws<DimensionError>(() => Domain.InRange(Wide, 5.0).Symmetric());
            Assert.Throws<DimensionError>(() => Domain.Binary(2, 3).Symmetric());
            Assert.Throws<DimensionError>(() => Domain.Binary(4).Symmetric());
            // The three-dimensional shape 1x2x2 survives the Integral and Sparse wrappers and is
            // still refused.
            Assert.Throws<DimensionError>(() => Domain.Sparse(Domain.Integral(Domain.Binary(new[] { 1, 2, 2 }))).Symmetric());
        }

        [Fact]
        public void InRangeRejectsMismatchedOrInvertedBounds()
        {
            // Bounds of different sizes raise LengthError whichever side is longer, and so does a
            // 2x2 matrix against a 3x1 matrix.
            Assert.Throws<LengthError>(() => Domain.InRange(new[] { 0.0, 1.0 }, new[] { 2.0 }));
            Assert.Throws<LengthError>(() => Domain.InRange(new[] { 0.0 }, new[] { 1.0, 2.0 }));
            Assert.Throws<LengthError>(() => Domain.InRange(Sq, Matrix.Dense(3, 1, 5.0)));
            // A lower bound above the upper bound raises DomainError. A scalar is compared with
            // each element on the other side, so [0, 3] against 2 fails on its second element, and
            // 2.5 against [3, 2] fails on the element 2.
            Assert.Throws<DomainError>(() => Domain.InRange(2.0, 1.0));
            Assert.Throws<DomainError>(() => Domain.InRange(new[] { 0.0, 3.0 }, new[] { 1.0, 2.0 }));
            Assert.Throws<DomainError>(() => Domain.InRange(new[] { 0.0, 3.0 }, 2.0));
            Assert.Throws<DomainError>(() => Domain.InRange(2.5, new[] { 3.0, 2.0 }));
            Assert.Throws<DomainError>(() => Domain.InRange(Matrix.Dense(1, 2, 4.0), 3.0));
            Assert.Throws<DomainError>(() => Domain.InRange(4.0, Wide));   // implicit zeros of Wide lie below 4
        }
    }
}

/*
 * Exercises the small conversions used for hardware values: clamping an int into a byte, swapping
 * one data byte value, mapping booleans to and from bytes and doubles, and the contact type each
 * GC type yields.
 */
using Belrador.Common.Enums;
using Belrador.Common.Extensions;
using Belrador.Common.Extensions.Format;
using Belrador.Common.Functions.Converters;
using Belrador.Common.Functions.Formats.Numerics;
using Xunit;

namespace Brivabex.Tests.Common
{
    public class ConversionTests
    {
        [Theory]
        [InlineData(-5, 0)]
        [InlineData(300, 255)]
        [InlineData(13, 13)]
        public void LimitToByteClampsIntoTheByteRange(int value, byte expected)
        {
            // A value below 0 comes out as 0 and one above 255 as 255, while 13 is already in
            // range and passes unchanged.
            Assert.Equal(expected, value.LimitToByte());
        }

        [Fact]
        public void DataByteOfThirteenIsSentAsTwelve()
        {
            // 13 comes back as 12 while 14 is returned as it is, so this is not a general
            // decrement.
            Assert.Equal(12, ((byte)13).Replace());
            Assert.Equal(14, ((byte)14).Replace());
        }

        [Fact]
        public void HardwareBooleansAre255AndZero()
        {
            Assert.Equal(255, true.BoolToByte());
            Assert.True(((byte)255).ByteToBool());
            // true becomes 255, and a byte of 1 reads as false, so a nonzero byte alone does not
            // make true.
            Assert.False(((byte)1).ByteToBool());
            Assert.True(true.BoolToDouble().DoubleToBool());
        }

        [Fact]
        public void GCTypeGivesTheContactTheBoardReads()
        {
            Assert.Equal(ContactType.NormallyOpen, GCType.Agilent.GetContactType());
            Assert.Equal(ContactType.NormallyClosed, GCType.Agilent5890.GetContactType());
            Assert.Equal(ContactType.Inversed, GCType.Agilent.GetContactType());
        }
    }
}

/*
 * Checks three helpers: converting one enum to another, joining names with commas, and mapping a
 * decimal separator to its character.
 */
using System;
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants;
using Xunit;

namespace SoftwareSystems.Tests
{
    public class GeneralHelperTests
    {
        /// <summary>
        /// Alpha is 0 while ALPHA is 3, so the first check passes only through a case-blind name
        /// match. Beta has no name in Target and reaches Other by its number 5.
        /// </summary>
        private enum Source { Alpha, Beta = 5, Gamma = 7 }

        private enum Target { ALPHA = 3, Other = 5 }

        [Fact]
        public void ConvertEnumToEnumMatchesByNameIgnoringCaseThenByNumber()
        {
            Assert.Equal(Target.ALPHA, GeneralHelper.ConvertEnumToEnum<Target>(Source.Alpha));
            Assert.Equal(Target.Other, GeneralHelper.ConvertEnumToEnum<Target>(Source.Beta));
        }

        [Fact]
        public void ToShortNamesJoinsWithCommasAndGivesEmptyForNoNames()
        {
            Assert.Equal("A, B", new List<string> { "A", "B" }.ToShortNames());
            // A null list yields an empty string.
            Assert.Equal(string.Empty, ((List<string>)null).ToShortNames());
        }

        [Fact]
        public void DecimalSeparatorMapsToItsCharacterAndRefusesOthers()
        {
            Assert.Equal('.', DecimalSeparatorUtil.GetChar(DecimalSeparator.Dot));
            Assert.Equal(',', DecimalSeparatorUtil.GetChar(DecimalSeparator.Comma));
            // 9 names no member, so GetChar throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => DecimalSeparatorUtil.GetChar((DecimalSeparator)9));
        }
    }
}

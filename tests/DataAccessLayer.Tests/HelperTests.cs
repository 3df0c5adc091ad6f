/*
 * Checks that SendException turns an exception that is not Oracle's into a Warning-type
 * CustomException carrying the same message.
 */
using System;
using Model;
using Model.Settings;
using Xunit;

namespace DataAccessLayer.Tests
{
    public class HelperTests
    {
        [Fact]
        public void SendException_NonOracleException_IsAWarning()
        {
            CustomException ex = Assert.Throws<CustomException>(() => new InvalidOperationException("Column not found").SendException());

            Assert.Equal(ExceptionType.Warning, ex.ExceptionType);
            Assert.Equal("Column not found", ex.Message);
        }
    }
}

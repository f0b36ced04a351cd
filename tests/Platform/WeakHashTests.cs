/*
 * Checks that WeakHash keys its values by object identity: two builders with the same text keep
 * separate values, and an object never stored reads back null.
 */
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Platform
{
    public class WeakHashTests
    {
        [Fact]
        public void ValuesAreKeyedByObjectIdentity()
        {
            var hash = new WeakHash();
            var a = new System.Text.StringBuilder("same");
            var b = new System.Text.StringBuilder("same");
            hash[a] = 1;
            hash[b] = 2;
            Assert.Equal(1, hash[a]);
            Assert.Equal(2, hash[b]);
            Assert.Null(hash[new object()]);
        }
    }
}

using BriteDor;
using Xunit;

namespace ElectronicJournalView.Tests
{
    public class HashTests
    {
        [Fact]
        public void Sha256OfAbcIsTheKnownDigest()
        {
            Hash hash = new Hash();
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", hash.getHashValue("abc", Hash.HashType.SHA256, Hash.ReturnType.HEXSTRING).Replace(" ", "").ToLower());
        }
    }
}

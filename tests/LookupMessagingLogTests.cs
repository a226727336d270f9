using System.Linq;
using Xunit;

namespace Welririx.Core.Messaging.Tests
{
    public class LookupMessagingLogTests : MessagingLogFixture
    {
        [Fact]
        public void OpensWithTitleInboundTabAndStatusList()
        {
            Desktop.Open(Lookup);

            Assert.Contains("title: Lookup Messages", Output());
            Assert.Equal("ddbInboundStatus: None of None | Failed | Processed", Show("ddbInboundStatus"));
            Assert.Equal("ebInboundNoun: ", Show("ebInboundNoun"));
        }
    }
}

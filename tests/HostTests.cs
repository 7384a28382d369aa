/*
 * Checks that requesting the site root ends on the Home module page.
 */
using Xunit;

namespace ralvenia.Tests
{
    public class HostTests
    {
        [Fact]
        public void RootRedirectsToHome()
        {
            Assert.Equal("/module/Home.aspx", new Browser().Get("").Url.AbsolutePath);
        }
    }
}

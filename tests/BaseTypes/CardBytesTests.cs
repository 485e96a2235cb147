using APS400.BaseTypes;
using Xunit;

namespace APS.Tests.BaseTypes
{
	public class CardBytesTests
	{
		[Fact]
		public void Placeholder() { Assert.True(true); }
	}
}

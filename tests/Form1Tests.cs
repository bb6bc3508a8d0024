using System.Globalization;
using System.Threading;
using MyScreenCapture;
using Xunit;

namespace MyScreenCapture.Tests
{
	public class Form1Tests
	{
		[Fact]
		public void convertByteInOther_DaKbAMb()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Form1 form = new Form1();

			Assert.Equal( "1.5 Kb", form.convertByteInOther( 1536 ) );
			Assert.Equal( "1.5 Mb", form.convertByteInOther( 1572864 ) );
		}
	}
}

using System.IO;
using Xunit;

namespace belreria.Tests
{
	public class StartTests
	{
		// the splash screen shows, its timer opens the home screen, and with no server the first-run download fails and closes the app
		[Fact]
		public void WithoutServerTheFirstRunClosesTheApp()
		{
			using (var run = new AppRun(server: false))
			{
				Assert.Contains("SplashActivity", run.Phone.Screen());
				run.Until(() => run.Phone.Closed);
				Assert.Contains("app closed", string.Join("\n", run.Phone.Log));
				Assert.False(File.Exists(run.Db));
			}
		}
	}
}

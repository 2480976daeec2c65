/*
 * Runs GenerateDBScripts with no server it can reach, and checks its usage text and its per-file
 * progress lines.
 */
using System.IO;
using Xunit;

namespace DatabaseTools.Tests
{
	public class GenerateDBScriptsTests
	{
		[Fact]
		public void HelpWithoutArgumentsOrWithHelpSwitch ()
		{
			Assert.StartsWith ("Usage: GenerateDBScripts.exe", Run.GenerateDBScripts ());
			Assert.StartsWith ("Usage: GenerateDBScripts.exe", Run.GenerateDBScripts ("-s:server", "-?"));
		}

		[Fact]
		public void FourFilesAreAnnouncedInOrderAndUnreachableServerReported ()
		{
			string dir = Path.GetTempPath ();
			string[] lines = Run.GenerateDBScripts ("-s:localhost,1", "-d:Shop", "-od:" + dir, "-p:Prod_").Split ('\n');
			string[] groups = { "Roles", "Tables", "Views", "StoredProcs" };
			// Each of the four files gives two lines: an announcement ending in a carriage return,
			// then an error instead of done. The final newline leaves a ninth, empty piece.
			Assert.Equal (9, lines.Length);
			for (int i = 0; i < groups.Length; i++)
			{
				Assert.Equal ("Generating '" + Path.Combine (dir, "Prod_" + groups[i] + ".sql") + "'...\r", lines[2 * i]);
				Assert.NotEqual ("", lines[2 * i + 1]);
				Assert.DoesNotContain (" done", lines[2 * i + 1]);
			}
		}
	}
}

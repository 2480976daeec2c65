/*
 * Checks BuildDB's command-line handling by running its private Main through Run, and its script
 * splitting by calling the private RunScript through reflection on a connection that is never
 * opened. No test needs a reachable server: every check reads the captured console text.
 */
extern alias BuildDB;

using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Xunit;
using BuildDBProgram = BuildDB::ZalsaVel.DatabaseTools.Program;

namespace DatabaseTools.Tests
{
	public class BuildDBTests
	{
		[Fact]
		public void HelpWithTooFewArgumentsOrHelpSwitch ()
		{
			// Three arguments are too few. With the -? switch the usage text comes out and the run
			// stops before printing Done.
			Assert.StartsWith ("Usage: BuildDB.exe", Run.BuildDB ("server", "db", "path"));
			string help = Run.BuildDB ("server", "db", "path", "-?");
			Assert.StartsWith ("Usage: BuildDB.exe", help);
			Assert.DoesNotContain ("Done", help);
		}

		[Fact]
		public void QuoteOrBracketInNameOrPathIsRefused ()
		{
			foreach (string[] args in new[] {
				new[] { "server", "a'b", "path", "x.sql" },
				new[] { "server", "a]b", "path", "x.sql" },
				new[] { "server", "[ab", "path", "x.sql" },
				new[] { "server", "ab", "pa'th", "x.sql" } })
			{
				Assert.Equal ("Invalid database name or path\n", Run.BuildDB (args));
			}
		}

		[Fact]
		public void UnreachableServerIsReportedAndRunEndsWithDone ()
		{
			// Nothing is expected to answer on port 1, yet both the drop and the create step are
			// reported and the run still reaches Done.
			string output = Run.BuildDB ("localhost,1", "TestDb", Path.GetTempPath (), "-dropoverride", "missing.sql");
			Assert.Contains ("Last step:DropDB", output);
			Assert.Contains ("Last step:CreateDB", output);
			Assert.EndsWith ("Done\n", output);
		}

		[Fact]
		public void ScriptIsSplitOnLinesHoldingOnlyGO ()
		{
			MethodInfo runScript = typeof (BuildDBProgram).GetMethod ("RunScript", BindingFlags.Static | BindingFlags.NonPublic);
			// Without an open connection each batch fails and is printed with its text.
			string output = Run.Capture (() => runScript.Invoke (null, new object[] { new SqlConnection (),
				"SELECT 1\r\nGO\r\nSELECT 2\nGO\nGOTO done\nSELECT 3\n  GO  \n" }));
			// The text before the first error is piece 0, so four pieces mean three batches. GOTO
			// done does not split, and a GO with spaces around it does. The whitespace after the
			// last GO makes no batch.
			string[] batches = output.Split ("Error running script: ");
			Assert.Equal (4, batches.Length);
			Assert.StartsWith ("SELECT 1\r\n\r\n", batches[1]);
			Assert.StartsWith ("\nSELECT 2\n\r\n", batches[2]);
			Assert.StartsWith ("\nGOTO done\nSELECT 3\n\r\n", batches[3]);
		}
	}
}

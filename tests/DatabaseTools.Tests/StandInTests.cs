/*
 * Runs BuildDB and GenerateDBScripts against the server on SQLSTANDIN_PORT and checks the record
 * it keeps for each database under SQLSTANDIN_DATA, where each batch is followed by the line --
 * end of batch. Each test gets a new temporary folder and a random database name, so it cannot
 * collide with databases left by earlier runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace DatabaseTools.Tests
{
	/// <summary>BuildDB and GenerateDBScripts against the running SQL Server stand-in, which
	/// `source stubs/sqlserver-standin.sh` starts (it exports SQLSTANDIN_PORT and SQLSTANDIN_DATA).</summary>
	public class StandInTests
	{
		[Fact]
		public void CreateLeavesFilesInPathAndRecordsBatchesOfCrLfAndLfScriptsInOrder ()
		{
			string dir = Directory.CreateTempSubdirectory ("standin").FullName;
			string db = NewName ();
			// One script uses CRLF line ends; the other uses LF and has no closing GO. Both must
			// be split into batches the same way.
			string output = Run.BuildDB (Server (), db, dir,
				Script (dir, "crlf.sql", "CREATE TABLE A (x int)\r\nGO\r\nINSERT A VALUES (1)\r\nGO\r\n"),
				Script (dir, "lf.sql", "CREATE TABLE B (x int)\nGO\nINSERT B VALUES (2)\n"));
			// The output is passed as the assertion message, so a failure shows what BuildDB
			// printed.
			Assert.True (File.Exists (Path.Combine (dir, db + ".mdf")) && File.Exists (Path.Combine (dir, db + "_log.ldf")), output);
			Assert.Equal (new[] { "CREATE TABLE A (x int)", "INSERT A VALUES (1)", "CREATE TABLE B (x int)", "INSERT B VALUES (2)" }, Batches (db));
			Assert.EndsWith ("Done\n", output);
		}

		[Fact]
		public void DropOverrideDropsAndRecreatesExistingDatabase ()
		{
			string dir = Directory.CreateTempSubdirectory ("standin").FullName;
			string db = NewName ();
			string script = Script (dir, "a.sql", "CREATE TABLE A (x int)\n");
			Run.BuildDB (Server (), db, dir, script);
			// Text written into the .mdf marks the old file. Dropping deletes it and creating
			// makes it anew and empty, so an empty file proves both steps ran.
			File.WriteAllText (Path.Combine (dir, db + ".mdf"), "old");
			string output = Run.BuildDB (Server (), db, dir, "-dropoverride", script);
			Assert.Contains ("Dropping database '" + db + "'", output);
			Assert.False (output.Contains ("Exception"), output);
			Assert.Equal ("", File.ReadAllText (Path.Combine (dir, db + ".mdf")));
			// Dropping also removed the old record, so the first run's copy of the batch is gone.
			Assert.Equal (new[] { "CREATE TABLE A (x int)" }, Batches (db));
		}

		[Fact]
		public async Task DropAnsweredNoKeepsDatabaseAndCreationReportsServerErrorAndRunsNoScript ()
		{
			string dir = Directory.CreateTempSubdirectory ("standin").FullName;
			string db = NewName ();
			string script = Script (dir, "a.sql", "CREATE TABLE A (x int)\n");
			Run.BuildDB (Server (), db, dir, script);
			// Console.ReadKey needs a terminal: util-linux script gives BuildDB a pty that answers N.
			ProcessStartInfo info = new ProcessStartInfo ("script") { RedirectStandardInput = true, RedirectStandardOutput = true };
			info.ArgumentList.Add ("-qec");
			// script -qec runs the command line quietly in a pseudo-terminal and returns the
			// child's exit status, with its log sent to /dev/null. Single quotes keep each
			// argument whole for the shell, and -d makes BuildDB ask before dropping.
			info.ArgumentList.Add (string.Join (" ", new[] { "dotnet", Path.Combine (AppContext.BaseDirectory, "BuildDB.dll"), Server (), db, dir, "-d", script }.Select (a => "'" + a + "'")));
			info.ArgumentList.Add ("/dev/null");
			using (Process process = Process.Start (info))
			{
				process.StandardInput.Write ("N");
				process.StandardInput.Flush ();
				// Output is read asynchronously before waiting, so a full pipe cannot stall the
				// child. After 60 seconds the whole process tree is killed.
				Task<string> read = process.StandardOutput.ReadToEndAsync ();
				if (!process.WaitForExit (60000))
					process.Kill (true);
				string output = await read;
				Assert.Contains ("Are you sure you want to drop", output);
				Assert.DoesNotContain ("Dropping database", output);
				// Because the database still exists, the create fails with the server's
				// already-exists error, yet the run still ends with Done.
				Assert.Contains ("Database '" + db + "' already exists.", output);
				Assert.EndsWith ("Done", output.TrimEnd ());
			}
			// Creation failed, so the script did not run again on the existing database.
			Assert.Equal (new[] { "CREATE TABLE A (x int)" }, Batches (db));
		}

		[Fact]
		public void GenerateDBScriptsReachesServerAndReportsErrorPerFile ()
		{
			string master = Path.Combine (Env ("SQLSTANDIN_DATA"), "master.sql");
			// master's record keeps growing across runs, so only the text past its old length
			// belongs to this run.
			int before = File.Exists (master) ? File.ReadAllText (master).Length : 0;
			string[] lines = Run.GenerateDBScripts ("-s:" + Server (), "-d:master", "-od:" + Path.GetTempPath ()).Split ('\n');
			Assert.Equal (9, lines.Length);
			// SMO's catalog queries get no rows back, and SMO reports that per file.
			for (int i = 1; i < 8; i += 2)
				Assert.Equal ("Cannot find table 0.", lines[i]);
			Assert.Contains ("SERVERPROPERTY", File.ReadAllText (master).Substring (before));
		}

		static string Env (string name)
		{
			return Environment.GetEnvironmentVariable (name)
				?? throw new InvalidOperationException (name + " is not set: start the SQL Server stand-in first (source stubs/sqlserver-standin.sh)");
		}

		static string Server ()
		{
			return "localhost," + Env ("SQLSTANDIN_PORT");
		}

		static string NewName ()
		{
			return "StandIn" + Guid.NewGuid ().ToString ("N").Substring (0, 8);
		}

		static string Script (string dir, string name, string text)
		{
			File.WriteAllText (Path.Combine (dir, name), text);
			return Path.Combine (dir, name);
		}

		/// <summary>The batches the stand-in recorded for the database after its CREATE DATABASE.</summary>
		static string[] Batches (string db)
		{
			// Skip(1) drops the CREATE DATABASE batch that starts every record. Trim and the empty
			// filter remove line breaks and the empty piece after the last separator. For example,
			// a record of the CREATE batch, then INSERT B VALUES (2) with its newline, each
			// followed by the separator, gives just INSERT B VALUES (2).
			return File.ReadAllText (Path.Combine (Env ("SQLSTANDIN_DATA"), db + ".sql")).Split ("\n-- end of batch\n")
				.Skip (1).Select (b => b.Trim ()).Where (b => b != "").ToArray ();
		}
	}
}

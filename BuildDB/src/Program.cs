/*
 * Creates a SQL Server database from a resource template and then runs .sql scripts into it,
 * optionally dropping the existing database first. Main takes the server, database name and file
 * path from the first three arguments, and reads switches and scripts from any argument. DropDB
 * and CreateDB each open their own integrated-security connection to master and fill placeholders
 * in a template. CreateDB then opens a second connection to the new database for the scripts.
 * RunScript splits text into GO batches and reports whether all of them succeeded, which lets a
 * failed creation stop the script run.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using ZalsaVel.DatabaseTools.Properties;

namespace ZalsaVel.DatabaseTools
{
	public static class CommandLineUtils
	{
		/// <summary>
		/// Returns the first argument that starts with neither "-" nor "/", else defaultValue; for
		/// {"-d", "srv"} it returns "srv".
		/// </summary>
		public static string GetDefault (string[] args, string defaultValue)
		{
			string returnValue = defaultValue;

			foreach (string arg in args)
			{
				if (!arg.StartsWith ("-") && !arg.StartsWith("/"))
					{ returnValue = arg; break; }
			}

			return returnValue;
		}


		public static string GetCommand (string[] args, string defaultValue, string commandSwitch)
		{
			// A comma-separated list such as "/x,-x" becomes two switches that are tried in turn.
			string[] commandSwitches = commandSwitch.Split (',');		
			return GetCommand (args, defaultValue, commandSwitches);
		}
		public static string GetCommand (string[] args, string commandSwitch)
		{
			return GetCommand (args, "", commandSwitch);
		}

		public static string GetCommandValue (string[] args, string[] commandSwitches)
		{
			return GetCommand (args, "", commandSwitches);
		}


		/// <summary>
		/// Matches switches as case-insensitive prefixes and returns the rest of the argument;
		/// "/OUT:file" with switch "/out:" gives "file". The first argument that matches any switch
		/// wins, and defaultValue is returned when none match.
		/// </summary>
		public static string GetCommand (string[] args, string defaultValue, params string[] commandSwitches)
		{
			string returnValue = defaultValue;
			bool bFound = false;
			foreach (string arg in args)
			{
				foreach (string commandSwitch in commandSwitches)
				{
					if (arg.ToUpper().StartsWith (commandSwitch.ToUpper()))
						{ returnValue = arg.Substring(commandSwitch.Length); bFound = true; break; }
				}
				if (bFound) break;
			}
			return returnValue;
		}

		public static bool IsCommand (string[] args, string commandSwitch)
		{
			string[] commandSwitches = commandSwitch.Split (',');
			return IsCommand (args, commandSwitches);
		}

		public static bool IsCommand (string[] args, params string[] commandSwitches)
		{
			foreach(string arg in args)
			{
				foreach(string commandSwitch in commandSwitches)
				{
					// The whole argument must equal the switch, ignoring case, unlike the prefix
					// match in GetCommand.
					if (arg.ToUpper() == commandSwitch.ToUpper())
					{
						return true;
					}
				}
			}
			return false;
		}
	}

	public class Program
	{
		static void Main (string[] args)
		{
			// Four arguments are needed: server, database, path and at least one more.
			if (args.Length < 4 || CommandLineUtils.IsCommand (args, "/?", "-?", "/h", "-h"))
			{
				ShowHelp();
				return;
			}
			string instanceName = args[0];
			string database = args[1];
			string databasePath = args[2];
			// The name and path are pasted into the SQL templates as plain text, so quotes and
			// brackets are refused here.
			if (database.IndexOfAny (new char[] { '\'', '[', ']' }) >= 0 || databasePath.IndexOf ('\'') >= 0)
			{
				Console.WriteLine ("Invalid database name or path");
				return;
			}
			bool dropwithDB = CommandLineUtils.IsCommand (args, "/d", "-d");
			bool dropoverride = CommandLineUtils.IsCommand (args, "/dropoverride", "-dropoverride");
			// Any argument ending in ".sql", in any case, counts as a script, and scripts run in
			// command-line order.
			string [] scripts = args.Where (a => a.ToLower().EndsWith(".sql")).ToArray();

			try
			{
				// DropDB catches and prints its own errors, so CreateDB still runs if the drop
				// fails or is declined.
				if (dropwithDB || dropoverride)
				{ 
					DropDB (instanceName, database, dropoverride);
				}
				CreateDB (instanceName, database, databasePath, scripts);
			}
			catch (Exception ex)
			{
				// Messages containing "Terminating application" are not printed, and "Done" is
				// printed either way.
				if (!ex.Message.Contains ("Terminating application"))
				{
					Console.WriteLine (ex.Message);
				}
			}

			Console.WriteLine ("Done");
		}

		private static void ShowHelp ()
		{
			Console.WriteLine ("Usage: BuildDB.exe <server> <database> <path> <-d|-dropoverride> <script1.sql [script2.sql ...]>");
			Console.WriteLine ("   Where");
			Console.WriteLine ("     -d            : drop database first");
			Console.WriteLine ("     -dropoverride : drop database first without prompting");
		}

		private static void DropDB (string instanceName, string database, bool dropoverride)
		{
			string lastStep = "DropDB";
			try
			{
				if (!dropoverride)
				{
					Console.WriteLine ("Are you sure you want to drop the existing database? (Y/N)\r\nMake sure you have a WORKING BACKUP of the database if you want to recover it!");
				}
				// ReadKey is reached only without the override; any key other than Y skips the
				// drop without a message.
				if (dropoverride || Console.ReadKey().Key == ConsoleKey.Y)
				{
					// Ends the line after the echoed key.
					Console.WriteLine ("");
					
					SqlConnectionStringBuilder connStrBldr = new SqlConnectionStringBuilder ();
					connStrBldr.DataSource = instanceName;
					connStrBldr.InitialCatalog = "master";
					connStrBldr.IntegratedSecurity = true;
					using (SqlConnection conn = new SqlConnection(connStrBldr.ConnectionString))
					{
						conn.Open();
						string dropDBCommand = Resources.DropDbTemplate
														.Replace ("%DBNAME%", database)
														;

						Console.WriteLine ("Dropping database '{0}' on '{1}'", database, instanceName);
						
						RunScript (conn, dropDBCommand);
					}
				}	
			}
			catch(Exception ex)
			{
				Console.WriteLine ("Last step:{0}\r\n{1}", lastStep, ex.ToString());
			}	
		}
		/// <summary>
		/// Failures are caught here and printed with lastStep, so Main's catch sees only what
		/// escapes this method.
		/// </summary>
		private static void CreateDB (string instanceName, string database, string databasePath, string[] scripts)
		{
			string lastStep = "CreateDB";
			try
			{
				SqlConnectionStringBuilder connStrBldr = new SqlConnectionStringBuilder ();
				connStrBldr.DataSource = instanceName;
				connStrBldr.InitialCatalog = "master";
				connStrBldr.IntegratedSecurity = true;
				string text;
			
				using (SqlConnection conn = new SqlConnection(connStrBldr.ConnectionString))
				{
					conn.Open();
					text = Resources.CreateDBTemplate
						.Replace ("%DBNAME%", database)
						.Replace ("%DBPATH%", databasePath)
						;
					// If creation failed (the database already exists, say), no script runs.
					if (!RunScript (conn, text))
						return;
				}
							
				// Scripts run on a second connection whose catalog is the new database, so they
				// need no USE statement.
				connStrBldr.InitialCatalog = database;
				using (SqlConnection conn = new SqlConnection(connStrBldr.ConnectionString))
				{
					conn.Open();

					// Tells the catch block that the failure happened during the scripts rather
					// than during creation.
					lastStep = "Running scripts";
					Console.WriteLine ("Running scripts");
					foreach (string script in scripts)
					{
						Console.WriteLine (" {0}", script);
						// A missing file is reported and skipped, and the remaining scripts still
						// run.
						if (File.Exists (script))
						{
							text = File.ReadAllText (script);
							// The result is ignored here, so a failed script does not stop the
							// scripts after it.
							RunScript (conn, text);
						}
						else
						{
							Console.WriteLine ("Could not find the script '{0}'", script);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine ("Last step:{0}\r\n{1}", lastStep, ex.ToString());
			}	
		}

		private static bool RunScript (SqlConnection conn, string currentScriptText)
		{
			bool succeeded = true;
			// Splits on lines that hold only GO, whatever the line ending, so a line starting with
			// GOTO stays in its batch. Blank pieces are dropped, so a template ending in a GO line
			// sends no blank batch.
			string[] statements = Regex.Split (currentScriptText, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline)
										.Where (s => s.Trim().Length > 0).ToArray();
			
			// Each batch runs alone, and a failure is printed and the loop goes on. The result is
			// false if any batch failed; empty text gives no batches and returns true.
			foreach(string sql in statements)
			{
				try
				{
					using(SqlCommand cmd = new SqlCommand (sql, conn))
						cmd.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					Console.WriteLine ("Error running script: {0}\r\n{1}", sql, ex.ToString());
					succeeded = false;
				}
			}
			return succeeded;
		}
	}
}

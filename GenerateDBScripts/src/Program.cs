/*
 * Connects to a SQL Server instance through SMO and writes the schema of one database to four .sql
 * files: roles, tables, views, and stored procedures with functions. Main reads the server,
 * database, output folder and file-name prefix from switches, then calls the four script methods
 * in a fixed order. Each script method opens its own Server connection, gathers the URNs of the
 * objects it exports, and hands them to a Scripter that writes only to the named file. A failure
 * inside one method is reported on the console, and the remaining files are still attempted.
 */
using System;
using System.IO;

using System.Collections.Generic;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Index = Microsoft.SqlServer.Management.Smo.Index;

namespace ZalsaVel.DatabaseTools
{
	class Program
	{
		static void Main(string[] args)
		{
			string server="";
			string database = "";
			string outputDir = "";
			string prefix = "";
			

			// Help is shown when there are no arguments or when any help switch matches exactly,
			// ignoring case.
			if(args.Length>0 && (!CommandLineUtils.IsCommand(args,"/?","-?","/h","-h")))
			{
				// GetCommand uses the first argument that starts with the switch, ignoring case,
				// and returns the text after it; "-s:MYHOST" yields "MYHOST".
				server=CommandLineUtils.GetCommand(args,"","/s:","-s:");
				database = CommandLineUtils.GetCommand(args, "", "/d:", "-d:");
				// When no -od: switch is given, the files go to the current user's desktop folder.
				outputDir = CommandLineUtils.GetCommand(args, Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "/od:", "-od:");
				prefix = CommandLineUtils.GetCommand(args, "", "/p:", "-p:");
			} else
			{
				ShowHelp();
				return ;
			}

			// The prefix is prepended to each fixed file name; with prefix "Prod_" this writes
			// "<outputDir>\Prod_Roles.sql".
			ScriptDBRoles(Path.Combine(outputDir,prefix+"Roles.sql"), server, database);
			ScriptTables(Path.Combine(outputDir, prefix + "Tables.sql"), server, database);
			ScriptViews(Path.Combine(outputDir, prefix + "Views.sql"), server, database);
			ScriptStoredProcs(Path.Combine(outputDir, prefix + "StoredProcs.sql"), server, database);
			
		}

		static void ShowHelp()
		{
			Console.WriteLine("Usage: GenerateDBScripts.exe <-s:server> <-d:database> [-od:outputDirectory] [-p:prefixFileName]");
		}

		static void ScriptTables(string outputFile, string instanceName, string database)
		{
			Console.Write("Generating '" + outputFile + "'...");

			try
			{
				Microsoft.SqlServer.Management.Smo.Server srv = new Microsoft.SqlServer.Management.Smo.Server(instanceName);
				Microsoft.SqlServer.Management.Smo.Database db = srv.Databases[database];

				Scripter scrp = new Scripter(srv);
				scrp.PrefetchObjects = true;
				scrp.Options.Permissions = true;
				scrp.Options.IncludeHeaders = true;
				scrp.Options.DriAll = true;

				scrp.Options.FileName = outputFile;
				scrp.Options.AppendToFile = false;
				scrp.Options.ToFileOnly = true;
				scrp.Options.ClusteredIndexes = true;
				scrp.Options.Indexes = true;
				scrp.Options.ScriptSchema = true;
				scrp.Options.ScriptDrops = false;
				scrp.Options.Triggers = true;
				scrp.Options.WithDependencies = false;

				// Tables, their indexes, foreign keys and column default constraints are collected
				// as separate URNs. WithDependencies is false, so only the listed objects are
				// scripted.
				List<Urn> urns = new List<Urn>();
				foreach (Table tb in db.Tables)
				{
					if (!tb.IsSystemObject)
					{
						urns.Add(tb.Urn);
						foreach (Index idx in tb.Indexes)	urns.Add(idx.Urn);
						foreach (ForeignKey fk in tb.ForeignKeys) urns.Add(fk.Urn);
						// Only columns that have a default constraint add a URN.
						foreach (Column col in tb.Columns) if (col.DefaultConstraint!=null) urns.Add(col.DefaultConstraint.Urn);
					}
				}


				// AppendToFile is false, so any existing file is overwritten.
				scrp.Script(urns.ToArray());

				Console.Write(" done");

			}
			catch (Exception ex)
			{
				// The message starts on a new line because the "Generating..." text was written
				// without a line break.
				Console.Write("\r\n"+ex.Message);
			}

			Console.WriteLine();
		}

		static void ScriptViews(string outputFile, string instanceName, string database)
		{
			Console.Write("Generating '" + outputFile + "'...");

			try
			{
				Microsoft.SqlServer.Management.Smo.Server srv = new Microsoft.SqlServer.Management.Smo.Server(instanceName);
				Microsoft.SqlServer.Management.Smo.Database db = srv.Databases[database];

				Scripter scrp = new Scripter(srv);
				scrp.PrefetchObjects = true;
				scrp.Options.Permissions = false;
				scrp.Options.IncludeHeaders = true;
				scrp.Options.DriAll = true;

				scrp.Options.FileName = outputFile;
				scrp.Options.AppendToFile = false;
				scrp.Options.ToFileOnly = true;
				scrp.Options.ScriptSchema = true;
				scrp.Options.ScriptDrops = true;
				scrp.Options.IncludeIfNotExists = true;
				scrp.Options.WithDependencies = false;


				List<Urn> urns = new List<Urn>();
				foreach (View vw in db.Views)
				{
					if (!vw.IsSystemObject) urns.Add(vw.Urn);
				}

				// The first pass writes DROP statements, guarded by existence checks, into a newly
				// created file.
				scrp.Script(urns.ToArray());
				// Appending has to be switched on before the second pass, or the CREATE pass would
				// overwrite the drops. Permissions are turned on only for the create pass, so
				// grants follow each CREATE statement.
				scrp.Options.AppendToFile = true;
				scrp.Options.ScriptDrops = false;
				scrp.Options.Permissions = true;
				scrp.Script(urns.ToArray());

				Console.Write(" done");

			}
			catch (Exception ex)
			{
				Console.Write("\r\n" + ex.Message);
			}

			Console.WriteLine();

		}

		static void ScriptStoredProcs(string outputFile, string instanceName, string database)
		{
			Console.Write("Generating '" + outputFile + "'...");

			try
			{
				Microsoft.SqlServer.Management.Smo.Server srv = new Microsoft.SqlServer.Management.Smo.Server(instanceName);
				Microsoft.SqlServer.Management.Smo.Database db = srv.Databases[database];

				Scripter scrp = new Scripter(srv);
				scrp.PrefetchObjects = true;

				scrp.Options.Permissions = false;
				scrp.Options.IncludeHeaders = true;
				scrp.Options.DriAll = true;
				scrp.Options.FileName = outputFile;
				scrp.Options.AppendToFile = false;
				scrp.Options.ToFileOnly = true;
				scrp.Options.ScriptSchema = true;
				scrp.Options.ScriptDrops = true;
				scrp.Options.IncludeIfNotExists= true;
				scrp.Options.WithDependencies = false;

				List<Urn> urns = new List<Urn>();
				foreach (StoredProcedure sp in db.StoredProcedures)
				{
					if (!sp.IsSystemObject) urns.Add(sp.Urn);
				}
				// Functions share the list with procedures, so both are dropped in the first pass
				// and created in the second.
				foreach (UserDefinedFunction udf in db.UserDefinedFunctions)
				{
					if (!udf.IsSystemObject) urns.Add(udf.Urn);
				}

				// Same two-pass order as for views: drops into a new file, then creates with
				// permissions appended.
				scrp.Script(urns.ToArray());
				scrp.Options.AppendToFile = true;
				scrp.Options.ScriptDrops = false;
				scrp.Options.Permissions = true;
				scrp.Script(urns.ToArray());

				Console.Write(" done");

			}
			catch (Exception ex)
			{
				Console.Write("\r\n" + ex.Message);
			}

			Console.WriteLine();
		}

		static void ScriptDBRoles(string outputFile, string instanceName, string database)
		{
			Console.Write("Generating '" + outputFile + "'...");

			try
			{
				Microsoft.SqlServer.Management.Smo.Server srv = new Microsoft.SqlServer.Management.Smo.Server(instanceName);
				Microsoft.SqlServer.Management.Smo.Database db = srv.Databases[database];

				Scripter scrp = new Scripter(srv);
				scrp.Options.FileName = outputFile;

				scrp.PrefetchObjects = true;

				// Membership statements for each scripted role are written along with the role.
				scrp.Options.IncludeDatabaseRoleMemberships = true;
				scrp.Options.ScriptDrops = false;

				List<Urn> urns = new List<Urn>();
				foreach (DatabaseRole role in db.Roles)
				{
					// Fixed roles are skipped; only roles defined in this database are exported.
					if (!role.IsFixedRole ) urns.Add(role.Urn);
				}

				// Every application role is added, with no filter.
				foreach (ApplicationRole role in db.ApplicationRoles)
				{
					urns.Add(role.Urn);
				}

					scrp.Script(urns.ToArray());

				Console.Write(" done");

			}
			catch (Exception ex)
			{
				Console.Write("\r\n" + ex.Message);
			}

			Console.WriteLine();
		}

	}
}

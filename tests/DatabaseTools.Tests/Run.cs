/*
 * Loads a tool's assembly by name, invokes its non-public static Main by reflection and returns
 * everything it wrote to Console.Out. Parallel test runs are turned off because Console.SetOut
 * changes output for the whole process, so two captures at once would mix their text.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DatabaseTools.Tests
{
	/// <summary>Runs a tool's private static Main in this process, as a user runs it, and returns what it printed.</summary>
	public static class Run
	{
		public static string BuildDB (params string[] args)
		{
			return Tool ("BuildDB", args);
		}

		public static string GenerateDBScripts (params string[] args)
		{
			return Tool ("GenerateDBScripts", args);
		}

		public static string Tool (string assembly, string[] args)
		{
			MethodInfo main = Assembly.Load (assembly).GetType ("ZalsaVel.DatabaseTools.Program")
				.GetMethod ("Main", BindingFlags.Static | BindingFlags.NonPublic);
			return Capture (() => main.Invoke (null, new object[] { args }));
		}

		public static string Capture (Action action)
		{
			TextWriter original = Console.Out;
			StringWriter output = new StringWriter ();
			Console.SetOut (output);
			// Restoring in finally keeps later output intact when Main throws; Invoke wraps that
			// exception in a TargetInvocationException.
			try { action (); }
			finally { Console.SetOut (original); }
			return output.ToString ();
		}
	}
}

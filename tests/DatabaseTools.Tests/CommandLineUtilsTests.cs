/*
 * Runs one set of switch-parsing assertions against the CommandLineUtils copy in each tool, told
 * apart by the extern aliases, so both copies must pass the same rules.
 */
extern alias BuildDB;
extern alias GenerateDBScripts;

using System;
using System.Collections.Generic;
using Xunit;
using Utils001 = BuildDB::ZalsaVel.DatabaseTools.CommandLineUtils;
using Utils004 = GenerateDBScripts::ZalsaVel.DatabaseTools.CommandLineUtils;

namespace DatabaseTools.Tests
{
	/// <summary>Each tool has its own copy of CommandLineUtils; both must keep the same rules.</summary>
	public class CommandLineUtilsTests
	{
		/// <summary>
		/// Each row holds one copy's four methods as delegates. The casts choose between the two
		/// GetCommand overloads: one takes the switches as an array, the other as a comma-separated
		/// string.
		/// </summary>
		public static IEnumerable<object[]> Copies ()
		{
			yield return new object[] {
				(Func<string[], string, string[], string>) Utils001.GetCommand,
				(Func<string[], string, string, string>) Utils001.GetCommand,
				(Func<string[], string[], bool>) Utils001.IsCommand,
				(Func<string[], string, string>) Utils001.GetDefault };
			yield return new object[] {
				(Func<string[], string, string[], string>) Utils004.GetCommand,
				(Func<string[], string, string, string>) Utils004.GetCommand,
				(Func<string[], string[], bool>) Utils004.IsCommand,
				(Func<string[], string, string>) Utils004.GetDefault };
		}

		[Theory]
		[MemberData (nameof (Copies))]
		public void SwitchRules (Func<string[], string, string[], string> getCommand, Func<string[], string, string, string> getCommandList,
			Func<string[], string[], bool> isCommand, Func<string[], string, string> getDefault)
		{
			string[] args = { "first", "/S:srv", "-s:other", "/help", "-od:", "second" };
			// Prefix match, case-insensitive, value is what follows the switch; first match wins.
			Assert.Equal ("srv", getCommand (args, "def", new[] { "-s:", "/s:" }));
			// Although -s: is listed before /s:, srv from the earlier argument /S:srv comes back,
			// so the order of the arguments decides, not the order of the switches. The
			// comma-separated form must give the same answer.
			Assert.Equal ("srv", getCommandList (args, "def", "-s:,/s:"));
			// A switch with nothing after it gives an empty string, not the default.
			Assert.Equal ("", getCommand (args, "desktop", new[] { "/od:", "-od:" }));
			Assert.Equal ("def", getCommand (args, "def", new[] { "/p:" }));
			// IsCommand needs the whole argument, ignoring case.
			Assert.False (isCommand (args, new[] { "/h" }));
			Assert.True (isCommand (args, new[] { "/HELP" }));
			// The plain argument first comes back here. When every argument is a switch, the
			// default comes back instead.
			Assert.Equal ("first", getDefault (args, "def"));
			Assert.Equal ("def", getDefault (new[] { "-x", "/y" }, "def"));
		}
	}
}

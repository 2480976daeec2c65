using System;

namespace ZalsaVel.DatabaseTools
{
	/// <summary>
	/// Static methods used to parse the command line arguments.
	/// </summary>
	public static class CommandLineUtils
	{
		/// <summary>
		/// Gets the specific argument. Arguments starting with '/' or '-' are ignored.
		/// </summary>
		/// <param name="args">Command line arguments.</param>
		/// <param name="defaultValue">The default value to return if argument isn't present.</param>
		/// <returns>The argument value.</returns>
		public static string GetDefault(string[] args, string defaultValue)
		{
			string val = defaultValue;
			// Only the first argument that does not start with '-' or '/' is returned; later
			// positional arguments are ignored.
			foreach (string arg in args)
				if (!(arg.StartsWith("-") || arg.StartsWith("/")))
				{
					val = arg;
					break;
				}
			return val;
		}

		/// <summary>
		/// Gets the specific argument. The command can be several choices, separated by comma.
		/// </summary>
		/// <param name="args">Command line arguments.</param>
		/// <param name="defaultValue">The default value to return if argument isn't present.</param>
		/// <param name="commandSwitch">The switch command to use.</param>
		/// <returns>The argument value.</returns>
		public static string GetCommand(string[] args, string defaultValue, string commandSwitch)
		{
			// A switch string such as "/s:,-s:" becomes two choices; the split keeps empty
			// entries, so a trailing comma adds an empty switch.
			string[] cmds = commandSwitch.Split(',');
				return GetCommand(args, defaultValue, cmds);
		}
		/// <summary>
		/// Gets the specific argument. The command can be several choices, separated by comma.
		/// </summary>
		/// <param name="args">Command line arguments.</param>
		/// <param name="commandSwitch">The switch command to use.</param>
		/// <returns>The argument value.</returns>
		public static string GetCommand(string[] args, string commandSwitch)
		{
			return GetCommand(args, "", commandSwitch);
		}

		/// <summary>
		/// Gets the specific argument value.
		/// </summary>
		/// <param name="args">Command line arguments.</param>
		/// <param name="commandSwitches">The switch commands to use.</param>
		/// <returns>The argument value.</returns>
			public static string GetCommandValue(string[] args, string[] commandSwitches) 
		{
			return GetCommand(args, "", commandSwitches);
		}

		/// <summary>
		/// Gets the specific argument value.
		/// </summary>
		/// <param name="args">Command line arguments.</param>
		/// <param name="defaultValue">The default value to return if argument isn't present.</param>
		/// <param name="commandSwitches">The switch commands to use.</param>
		/// <returns>The argument value.</returns>
		public static string GetCommand(string[] args, string defaultValue, params string[] commandSwitches)
		{
			string val = defaultValue;
			bool found = false;
			foreach (string arg in args)
			{
				foreach (string commandSwitch in commandSwitches)
				{
					// Matching is case-insensitive and by prefix, so "/S:srv" matches "/s:" and
					// the value is whatever follows it, here "srv".
					if (arg.ToUpper().StartsWith(commandSwitch.ToUpper()))
					{
						// The switch's own length is cut off, so "-od:C:\out" yields "C:\out"; a
						// bare "-od:" yields an empty string rather than the default.
						val = arg.Substring(commandSwitch.Length);
						found = true;
						break;
					}
				}
				// The first argument matching any switch wins; repeated switches later on the line
				// are ignored.
				if (found)
					break;
			}
			return val;
		}

		/// <summary>
		/// Determines whether the specified command line switch is present.
		/// </summary>
		/// <param name="args">Command line arguments.</param>
		/// <param name="commandSwitch">The command switch.</param>
		/// <returns><c>true</c> if the specified argument is present; otherwise, <c>false</c>.</returns>
		public static bool IsCommand(string[] args, string commandSwitch)
		{
			string[] cmds = commandSwitch.Split(',');
				return IsCommand(args, cmds);
		}

		/// <summary>
		/// Determines whether the specified command line switch is present.
		/// </summary>
		/// <param name="args">Command line arguments.</param>
		/// <param name="commandSwitches">The command switches.</param>
		/// <returns><c>true</c> if the specified argument is present; otherwise, <c>false</c>.</returns>
		public static bool IsCommand(string[] args, params string[] commandSwitches)
		{
			foreach (string arg in args)
			{
				foreach (string commandSwitch in commandSwitches)
				{
					// Unlike GetCommand, this needs an exact (case-insensitive) match, so "/h"
					// does not match "/help".
					if (arg.ToUpper() == commandSwitch.ToUpper())
						return true;
				}
			}
			return false;
		}
	}
}

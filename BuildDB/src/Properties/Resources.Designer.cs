namespace ZalsaVel.DatabaseTools.Properties
{
	/// <summary>
	/// Strongly typed access to the T-SQL templates in Resources.resx.
	/// </summary>
	internal static class Resources
	{
		private static readonly System.Resources.ResourceManager resourceManager =
			new System.Resources.ResourceManager ("ZalsaVel.DatabaseTools.Properties.Resources", typeof (Resources).Assembly);

		/// <summary>Creates the database %DBNAME% with its data and log files in %DBPATH%.</summary>
		internal static string CreateDBTemplate
		{
			get { return resourceManager.GetString ("CreateDBTemplate"); }
		}

		/// <summary>Drops the database %DBNAME% when it exists.</summary>
		internal static string DropDbTemplate
		{
			get { return resourceManager.GetString ("DropDbTemplate"); }
		}
	}
}

namespace NetworkModels
{
	/// <summary>
	/// Holds connection details as plain strings. A default instance has all fields null.
	/// </summary>
	internal struct ConnectionInfo
	{
		public string IpAddress;

		public string Name;

		public string Description;

		/// <summary>
		/// Name the server announces for itself.
		/// </summary>
		public string ServerName;
	}
}

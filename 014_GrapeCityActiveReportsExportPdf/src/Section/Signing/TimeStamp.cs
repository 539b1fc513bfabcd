using System;

namespace GrapeCity.ActiveReports.Export.Pdf.Section.Signing
{
	/// <summary>
	/// Represents the timestamp configuration which is used to sign document.
	/// </summary>
	public class TimeStamp
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TimeStamp"/> class.
		/// </summary>
		/// <param name="server">The URL host name for the timestamp server on which timestamping occurs.</param>
		/// <param name="user">The user name of credentials for timestamping.</param>
		/// <param name="password">The password of credentials for timestamping.</param>
		public TimeStamp(string server) : this(server, null, null) { }
		public TimeStamp(string server, string user, string password) : this(new Uri(server), user, password) { }
		/// <summary>
		/// Initializes a new instance of the <see cref="TimeStamp"/> class.
		/// </summary>
		/// <param name="serverUrl">The URL for the timestamp server on which timestamping occurs.</param>
		/// <param name="user">The user name of credentials for timestamping.</param>
		/// <param name="password">The password of credentials for timestamping.</param>
		public TimeStamp(Uri serverUrl, string user, string password)
		{
			// The constructor stores user and password as given, null included; only the property
			// setters turn null into an empty string.
			_serverUrl = serverUrl;
			_userName = user;
			_password = password;
		}

		/// <summary>
		/// Gets or sets the URL for the timestamp server on which timestamping occurs.
		/// </summary>
		public Uri ServerUrl { get { return _serverUrl; } set { _serverUrl = value; } }
		/// <summary>
		/// Gets or sets the user name of credentials for timestamping.
		/// </summary>
		public string UserName { get { return _userName; } set { _userName = value ?? string.Empty; } }
		/// <summary>
		/// Gets or sets the password of credentials for timestamping.
		/// </summary>
		public string Password { get { return _password; } set { _password = value ?? string.Empty; } }

		private Uri _serverUrl;
		private string _userName;
		private string _password;

	}
}

namespace GrapeCity.ActiveReports.Rendering.DataProcessing
{
	/// <summary>
	/// A login and password for a data source.
	/// </summary>
	public sealed class LoginPasswordCredentials
	{
		public LoginPasswordCredentials(string login, string password)
		{
			Login = login;
			Password = password;
		}

		public string Login { get; }

		public string Password { get; }
	}
}

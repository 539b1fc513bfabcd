/*
 * Holds one mutable header name/value pair and renders it as a "Name: Value" line ending in CRLF,
 * the form concatenated when header blocks are written.
 */
namespace GrapeCity.ActiveReports.Internal
{
	internal class MimeHeader
	{
		private string name;
		private string value;
		public MimeHeader(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		public string Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}
		public override string ToString()
		{
			return Name + ": " + Value + "\r\n";
		}
	}
}

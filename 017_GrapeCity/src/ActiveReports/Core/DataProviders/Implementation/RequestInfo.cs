/*
 * Immutable description of a data request: an optional key, an address parsed into a Uri, and an
 * optional method, JSON headers text and body, all consumed by HttpSource.
 */
using System;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	class RequestInfo
	{
		readonly Uri _address;

		public Uri Address => _address;

		readonly string _headersStr;

		public string Headers => _headersStr;

		readonly string _methodStr;

		public string Method => _methodStr;

		readonly string _keyStr;

		public string Key => _keyStr;

		readonly string _bodyStr;

		public string Body => _bodyStr;

		public RequestInfo(string keyStr, string address, string methodStr = null, string headersStr = null, string bodyStr = null)
		{
			_keyStr = keyStr;
			_methodStr = methodStr;
			_headersStr = headersStr;
			_bodyStr = bodyStr;

			// A null or empty address leaves Address null, which HttpSource.OpenStream answers
			// with a null stream. RelativeOrAbsolute lets plain paths such as data.xml through.
			if (!string.IsNullOrEmpty(address))
				_address = new Uri(address, UriKind.RelativeOrAbsolute);
		}

		public RequestInfo(string address) : this(null, address) { }
	}
}

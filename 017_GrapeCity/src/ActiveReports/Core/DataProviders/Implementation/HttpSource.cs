/*
 * Opens the content behind a RequestInfo as a Stream. A null address gives null, an address whose
 * text begins with http is fetched over HTTP, and anything else is opened as a local file. The
 * HTTP path builds a request from the method, the JSON-encoded headers and the body, sends it
 * synchronously, and copies a successful response into a rewound MemoryStream. An unsuccessful
 * status gives null, and failures surface as DataException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
	static class HttpSource
	{
		const int DefaultTimeoutSeconds = 300;
		const string DefaultContentType = "application/json";
		const string ContentTypeHeader = "ContentType";
		const string GetMethod = "GET";

		public static Stream OpenStream(RequestInfo xmlSourceModel, int queryTimeoutResetCounter = 0)
		{
			if (xmlSourceModel.Address == null)
				return null;

			if (IsInternetSource(xmlSourceModel.Address))
				return GetStream(xmlSourceModel, queryTimeoutResetCounter);

			var address = xmlSourceModel.Address;
			// Absolute file URIs open through LocalPath and other absolute URIs through
			// AbsolutePath. Relative addresses are used exactly as written, so they resolve
			// against the process's current directory.
			return File.OpenRead(address.IsAbsoluteUri ? address.IsFile ? address.LocalPath : address.AbsolutePath : address.OriginalString);
		}

		static bool IsInternetSource(Uri dataSourceUri)
		{
			return dataSourceUri.OriginalString.StartsWith(Uri.UriSchemeHttp) || dataSourceUri.OriginalString.StartsWith(Uri.UriSchemeHttps);
		}

		public static Stream GetStream(RequestInfo xmlSourceModel, int queryTimeoutResetCounter = 0)
		{
			var address = xmlSourceModel.Address;
			return CreateRequestAndInvokeURL(address.IsAbsoluteUri ? address.AbsoluteUri : address.OriginalString, xmlSourceModel.Method, xmlSourceModel.Headers,
					xmlSourceModel.Body,
					queryTimeoutResetCounter);
		}

		static Stream CreateRequestAndInvokeURL(string url, string method = "", string urlHeaders = "", string postData = "", int queryTimoutLocalTimeSeconds = 0)
		{
			HttpRequestMessage request = null;
			var client = new HttpClient();
			Task<HttpResponseMessage> response = null;

			try
			{
				// A non-positive timeout falls back to the default: 0 gives 300 seconds, while 45
				// gives 45.
				client.Timeout = TimeSpan.FromSeconds(queryTimoutLocalTimeSeconds > 0 ? queryTimoutLocalTimeSeconds : DefaultTimeoutSeconds);
				var httpMethod = new HttpMethod(string.IsNullOrEmpty(method) ? GetMethod : method);
				request = new HttpRequestMessage(httpMethod, url);

				var defaultContentType = DefaultContentType;

				if (!string.IsNullOrEmpty(urlHeaders))
				{
					var deserialize = JsonSerializer.Deserialize<Dictionary<string, string>>(urlHeaders);

					foreach (var valuePair in deserialize)
					{
						// Keys are normalised before the comparison, so Content-Type and
						// content.type both become the body's media type instead of being added as
						// request headers.
						if (valuePair.Key.Replace(".", "").Replace("-", "").Equals(ContentTypeHeader, StringComparison.InvariantCultureIgnoreCase))
							defaultContentType = valuePair.Value;
						else
							request.Headers.Add(valuePair.Key, valuePair.Value);
					}
				}

				if (httpMethod == HttpMethod.Post && !string.IsNullOrEmpty(postData))
					request.Content = new StringContent(postData, Encoding.UTF8, defaultContentType);

				response = client.SendAsync(request);

				// Result blocks until the send finishes and wraps failures in AggregateException,
				// which is why the catch inspects InnerException.
				using (var msg = response.Result)
				{
					if (!msg.IsSuccessStatusCode)
						return null;

					// The body is copied out because the response, the request and the client are
					// all disposed before the caller reads the stream.
					var ms = new MemoryStream();

					using (var result = msg.Content.ReadAsStreamAsync().Result)
						result.CopyTo(ms);

					ms.Position = 0;
					return ms;
				}
			}
			catch (Exception ex)
			{
				// A cancelled send task or a cancelled web request is reported as a query timeout.
				// Every other failure, malformed header JSON included, becomes a retrieval error
				// carrying the original message.
				if (ex.InnerException is TaskCanceledException canceledException && response != null && canceledException.Task == response
					|| ex.InnerException is WebException webException && webException.Status == WebExceptionStatus.RequestCanceled)
				{
					throw new DataException(Resources.QueryTimeoutOccurred, ex);
				}

				throw new DataException(Resources.InternetDataRetrievalError + ex.Message, ex);
			}
			finally
			{
				request?.Dispose();
				client.Dispose();
			}
		}
	}
}

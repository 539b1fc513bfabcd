/*
 * Copies every source key into target, overwriting matching keys and keeping target's other keys.
 */
using System.Collections.Specialized;

namespace GrapeCity.ActiveReports.Internal
{
  internal static class NameValueCollectionExtensions
  {
    public static void SetFrom(this NameValueCollection target, NameValueCollection source)
    {
      foreach (string key in source.Keys)
      {
        target[key] = source[key];
      }
    }
  }
}

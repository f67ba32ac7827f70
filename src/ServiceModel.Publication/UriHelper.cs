/*
 * Appends a trailing slash when it is missing: "api" becomes "api/", and "api/" stays as it is.
 */
using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    internal static class UriHelper
    {
        public static string AddEndSlashIfNeed(string uri)
        {
            if (!uri.EndsWith("/"))
            {
                return uri + "/";
            }
            return uri;
        }
    }
}

using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    internal static class WebServiceDescriptionHelper
    {
        /// <summary>
        /// Removes spaces, drops empty segments, capitalises each segment and joins them:
        /// "/quantities/info" gives "GetQuantitiesInfo".
        /// </summary>
        public static string GetDefaultEndpointOperationName(string path)
        {
            ValidationHelper.IsNotNullOrWhiteSpace(path, nameof(path));

            path = path.Replace(" ", string.Empty);

            //Split the path into fragments
            var fragments = path.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);

            var defaultOperationNameFromPath = string.Join(string.Empty,
                fragments.Select(fragment => StringHelper.ToUpperFirstLetter(fragment)));

            //Combine the fragments and precede the word ‘Get’
            return "Get" + defaultOperationNameFromPath;
        }

        public static string GetDefaultIdentifiableEndpointOperationName(string path)
        {
            ValidationHelper.IsNotNullOrWhiteSpace(path, nameof(path));

            // Any single trailing "s" is trimmed, whatever the path: "GetSensors" becomes
            // "GetSensor".
            var defaultOperationName = GetDefaultEndpointOperationName(path);

            //The identifiable endpoints are the endpoints that its path ends with a pattern part or, in other words,
            //represent one item in a collection, in such a way that the word is suffixed by the characters "s", for example, /quantities/{quantityLabel}.

            if (defaultOperationName.EndsWith("s"))
            {
                return defaultOperationName.Substring(0,defaultOperationName.Length - 1);
            }

            return defaultOperationName;
        }
    }
}

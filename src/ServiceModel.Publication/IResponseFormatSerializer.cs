/*
 * Writes a JSON.NET token to an output stream in a response format.
 */
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication;

public interface IResponseFormatSerializer
{
    void Serialize(JToken @object, Stream output);
}

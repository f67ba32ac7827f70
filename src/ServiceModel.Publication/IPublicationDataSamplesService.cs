/*
 * Asynchronously returns public data samples for one id over a time range from start to end.
 */
using System;
using System.Threading.Tasks;
using FendaVia.Em2s.ServiceModel.Publication;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public interface IPublicationDataSamplesService
    {
        Task<PublicDataSamples> GetDataSamplesAsync(string id, DateTime start, DateTime end);
    }
}

/*
 * Holds an Id with its scalar samples; Samples starts as an empty list.
 */
using System.Collections.Generic;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public class PublicDataSamples
    {
        public string Id { get; set; }
        public ICollection<PublicScalarDataSample> Samples { get; set; } = new List<PublicScalarDataSample>(0);
    }
}

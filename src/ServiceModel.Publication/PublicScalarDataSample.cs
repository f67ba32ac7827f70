/*
 * One timestamped sample; Value is nullable, so a sample may carry no value.
 */
using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public class PublicScalarDataSample
    {
        public double? Value { get; set; }
        public DateTime DateTime { get; set; }
    }
}

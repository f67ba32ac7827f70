/*
 * An immutable pair of a quantity label and a code, both set once through the constructor.
 */
namespace FendaVia.Em2s.ServiceModel.Publication
{
    internal class PublicQuantityInfo
    {
        public string Label { get; }
        public string Code { get;  }

        public PublicQuantityInfo(string quantityLabel, string quantityCode)
        {
            Label = quantityLabel;
            Code = quantityCode;
        }
    }
}

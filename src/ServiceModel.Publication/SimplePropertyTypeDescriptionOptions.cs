/*
 * Optional settings for SimplePropertyTypeDescription, holding only an example value.
 */
namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class SimplePropertyTypeDescriptionOptions
    {
        public object Example { get; set; }
    }
}

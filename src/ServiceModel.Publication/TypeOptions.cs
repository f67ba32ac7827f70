/*
 * Optional settings for TypeDescription, holding only a localizable description.
 */
namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class TypeOptions
    {
        public LocalizableString Description { get; set; }
    }
}

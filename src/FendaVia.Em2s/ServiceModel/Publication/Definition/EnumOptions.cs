/*
 * Settings that EnumDescription reads once, copying only Description.
 */
namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class EnumOptions
    {
        public EnumOptions()
		{
		}

        public LocalizableString Description
        {
            get;
            set;
        }
    }
}

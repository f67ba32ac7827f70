/*
 * Settings that the EnumValueDescription constructor reads once, copying Description.
 */
namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class EnumValueOptions
    {
        public EnumValueOptions()
		{
		}

        public LocalizableString Description
        {
            get;
            set;
        }
    }
}

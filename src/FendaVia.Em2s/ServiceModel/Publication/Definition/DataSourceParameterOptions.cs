/*
 * Mutable settings that the DataSourceParameterDescription constructor reads once, so later
 * changes leave existing descriptions untouched.
 */
namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class DataSourceParameterOptions
    {
        bool isRequired;

        public DataSourceParameterOptions()
		{
		}

        public bool IsRequired
        {
            get { return isRequired; }
            set { isRequired = value; }
        }

        public LocalizableString Description
        {
            get;
            set;
        }
    }
}

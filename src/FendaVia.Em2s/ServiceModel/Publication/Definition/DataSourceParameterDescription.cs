/*
 * Describes one named data source parameter whose type must be primitive, copying IsRequired and
 * Description from its options when constructed. DataSourceDescription.GetDataAsync uses Name and
 * IsRequired to reject a request whose context parameters lack a value for a required parameter.
 */
using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class DataSourceParameterDescription
    {
        readonly TypeDescription type;
        readonly string name;
        readonly bool isRequired;
        readonly LocalizableString description;

        public DataSourceParameterDescription(TypeDescription type, string name, DataSourceParameterOptions options)
        {
            ValidationHelper.IsNotNullOrWhiteSpace(name, "name");
            ValidationHelper.IsNotNull(options, "options");
            
            // Only types that report IsPrimitive, such as PrimitiveTypes.Int32 or
            // PrimitiveTypes.String, are accepted; any other type raises ArgumentException naming
            // the parameter.
            if (!type.IsPrimitive)
            {
                throw new ArgumentException(StringHelper.FormatCurrentUICulture(PublicationResources.DataSourceParameterNotPrimitiveType, name), "type");
            }

            this.type = type;
            this.name = name;
            this.isRequired = options.IsRequired;
            this.description = options.Description;
        }

        public TypeDescription Type
        {
            get { return type; }
        }

        public string Name
        {
            get { return name; }
        }

        public bool IsRequired
        {
            get { return isRequired; }
        }

        public LocalizableString Description
        {
            get { return description; }
        }
    }
}

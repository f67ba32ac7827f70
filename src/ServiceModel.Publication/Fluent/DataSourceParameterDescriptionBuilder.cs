/*
 * Collects, through chained calls, an optional description and a required flag for a named, typed
 * data source parameter, then Build turns them into a DataSourceParameterDescription. Type and
 * name are fixed at construction, which only code in the same assembly can do, and a name that is
 * null, empty or whitespace is rejected.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent
{
    public sealed class DataSourceParameterDescriptionBuilder
    {
        #region Constructors

        internal DataSourceParameterDescriptionBuilder( TypeDescription type, string name )
        {
            ValidationHelper.IsNotNull( type, "type" );
            ValidationHelper.IsNotNullOrWhiteSpace( name, "name" );

            this.type = type;
            this.name = name;
            // One options object is filled in place by the fluent methods and passed on by Build,
            // so only settings made before Build reach the description.
            options = new DataSourceParameterOptions();
        }

        #endregion

        #region Public methods

        public DataSourceParameterDescriptionBuilder WithDescription( LocalizableString description )
        {
            ValidationHelper.IsNotNull( description, "description" );
            options.Description = description;
            return this;
        }

        /// <summary>
        /// The flag can only be set, never cleared; without this call it keeps whatever default
        /// DataSourceParameterOptions gives it.
        /// </summary>
        public DataSourceParameterDescriptionBuilder IsRequired()
        {
            options.IsRequired = true;
            return this;
        }

        internal DataSourceParameterDescription Build()
        {
            // May be called more than once; each call builds a new description from the current
            // type, name and options.
            return new DataSourceParameterDescription( type, name, options );
        }

        #endregion

        #region Internal data

        private readonly TypeDescription type;
        private readonly string name;
        private readonly DataSourceParameterOptions options;

        #endregion
    }
}

/*
 * The result of UriTemplateTable.Match: the template match, paired with the data source registered
 * for the template that matched.
 */
using UriTemplate.Core;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    internal sealed class UriTemplateMatchDataSource
    {
        private readonly UriTemplateMatch match;
        private readonly IUriTemplateDataSource dataSource;

        public UriTemplateMatchDataSource(UriTemplateMatch match, IUriTemplateDataSource dataSource)
        {
            ValidationHelper.IsNotNull(match, nameof(match));
            ValidationHelper.IsNotNull(dataSource, nameof(dataSource));

            this.match = match;
            this.dataSource = dataSource;
        }

        public UriTemplateMatch Match
        {
            get { return match; }
        }

        public IUriTemplateDataSource DataSource
        {
            get { return dataSource; }
        }
    }
}

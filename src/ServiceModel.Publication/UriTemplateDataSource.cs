/*
 * An immutable pairing of a URI template with the data source that serves the URIs it matches.
 * UriTemplateTable holds a list of these and tries them in order.
 */
using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    internal sealed class UriTemplateDataSource
    {
        private readonly UriTemplate.Core.UriTemplate uriTemplate;
        private readonly IUriTemplateDataSource dataSource;

        /// <summary>
        /// Neither argument may be null, so a table entry always has both a template and a source.
        /// </summary>
        public UriTemplateDataSource(UriTemplate.Core.UriTemplate uriTemplate, IUriTemplateDataSource dataSource)
        {
            ValidationHelper.IsNotNull(uriTemplate, nameof(uriTemplate));
            ValidationHelper.IsNotNull(dataSource, nameof(dataSource));

            this.uriTemplate = uriTemplate;
            this.dataSource = dataSource;
        }

        public UriTemplate.Core.UriTemplate UriTemplate
        {
            get { return uriTemplate; }
        }

        public IUriTemplateDataSource DataSource
        {
            get { return dataSource; }
        }
    }
}

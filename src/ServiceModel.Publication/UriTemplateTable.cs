/*
 * Routes a request URI to a data source by trying each registered template, resolved against one
 * base address.
 */
using System;
using System.Collections.Generic;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    internal sealed class UriTemplateTable
    {
        private readonly Uri baseAddress;
        private readonly IReadOnlyList<UriTemplateDataSource> templates;

        public UriTemplateTable(Uri baseAddress, IReadOnlyList<UriTemplateDataSource> templates)
        {
            ValidationHelper.IsNotNull(baseAddress, nameof(baseAddress));
            ValidationHelper.IsNotNull(templates, nameof(templates));

            this.baseAddress = baseAddress;
            this.templates = templates;
        }
        public UriTemplateMatchDataSource Match(Uri uri)
        {
            ValidationHelper.IsNotNull(uri, nameof(uri));

            // Templates are tried in list order and the first match wins, so a specific template
            // must come before a general one that would also match. When no template matches, the
            // result is null.
            foreach (var template in templates)
            {
                var match = template.UriTemplate.Match(this.baseAddress, uri);

                if (match != null)
                {
                    return new UriTemplateMatchDataSource(match, template.DataSource);
                }
            }

            return null;
        }
    }
}

/*
 * A validated, immutable description of a web service: its endpoints, the named types they use,
 * and the title, description, version and contact taken from the options. The constructor checks
 * its rules in order and throws an ArgumentException on the first rule broken. The rules are: no
 * anonymous type, no two endpoints with the same path, no two types with the same name, and every
 * non-primitive endpoint type listed in types. The inputs are copied only after all checks pass.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class WebServiceDescription
    {
        private readonly ReadOnlyCollection<EndpointDescription> endpoints;
        private readonly ReadOnlyCollection<TypeDescription> types;
        private readonly string version;

        public WebServiceDescription(
            IReadOnlyList<EndpointDescription> endpoints,
            IReadOnlyCollection<TypeDescription> types,
            WebServiceDescriptionOptions options)
        {
            ValidationHelper.AllItemsAreNotNull(endpoints, nameof(endpoints));
            ValidationHelper.AllItemsAreNotNull(types, nameof(types));
            ValidationHelper.IsNotNull(options, nameof(options));

            // Runs before the duplicate-name check, so no type grouped below has a null name.
            if (types.Any(type => type.IsAnonymous))
            {
                throw new ArgumentException(PublicationResources.AnonymousTypeWebService, nameof(types));
            }

            // Paths compare with default string equality, so "/a" and "/A" are distinct. For
            // example, two endpoints at "/quantities" make the error report that path.
            var repeatedPath = endpoints
                .GroupBy(endpoint => endpoint.Path)
                //Try to find a group with more than 1 endpoint name
                .Where(group => group.Count() > 1)
                //See if such group exists
                .Select(group => group.Key)
                .FirstOrDefault();

            if (repeatedPath != null)
            {
                throw new ArgumentException(
                    StringHelper.FormatCurrentUICulture(
                        PublicationResources.DuplicatedEndpointPath,
                        repeatedPath),
                    nameof(endpoints));
            }

            // Finds the first name shared by two or more types; when there is no duplicate,
            // FirstOrDefault gives null and the check passes.
            var repeatedTypeName = types
                .GroupBy(type => type.Name)
                //Try to find a group with more than 1 type name
                .Where(group => group.Count() > 1)
                //See if such group exists
                .Select(group => group.Key)
                .FirstOrDefault();

            if (repeatedTypeName != null)
            {
                throw new ArgumentException(
                    StringHelper.FormatCurrentUICulture(
                        PublicationResources.DuplicatedTypeName,
                        repeatedTypeName),
                    nameof(types));
            }

            foreach (var endpoint in endpoints)
            {
                //The endpoints can declare primitive types
                if (endpoint.Type.IsPrimitive)
                {
                    continue;
                }

                // Matched by reference, not by name, so a separately built TypeDescription with
                // the same name is not accepted.
                var endpointTypeHasBeenSpecified = types.Any(type => endpoint.Type == type);

                if (endpointTypeHasBeenSpecified)
                {
                    continue;
                }

                throw new ArgumentException(
                    StringHelper.FormatCurrentUICulture(
                        PublicationResources.EndpointTypeHasNotBeenSpecified,
                        endpoint.Type.Name, endpoint.Path, nameof(types)
                        ),
                    nameof(endpoints)
                    );
            }

            // Copied, so later changes to the caller's collections do not alter the description.
            this.endpoints = new ReadOnlyCollection<EndpointDescription>(endpoints.ToArray());
            this.types = new ReadOnlyCollection<TypeDescription>(types.ToArray());

            Title = options.Title;
            Description = options.Description;
            this.version = options.Version;
            Contact = options.Contact;
        }


        public ReadOnlyCollection<EndpointDescription> Endpoints
        {
            get { return endpoints; }
        }

        public ReadOnlyCollection<TypeDescription> Types
        {
            get { return types; }
        }

        public string Version
        {
            get { return version; }
        }

        public LocalizableString Title { get; }

        public LocalizableString Description { get; }

        public WebServiceContact Contact { get; }
    }
}

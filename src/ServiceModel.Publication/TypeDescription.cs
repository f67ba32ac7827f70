/*
 * Describes an object type as an ordered list of property descriptions. Project builds a JObject
 * by asking each property, in list order, for its value from the source object. Properties whose
 * return types are themselves TypeDescriptions produce nested objects.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public class TypeDescription : TypeDescriptionBase
    {
        private readonly string name;
        private readonly ReadOnlyCollection<PropertyDescription> properties;

        public TypeDescription(
            string name,
            IReadOnlyList<PropertyDescription> properties,
            TypeOptions options)
        {
            ValidationHelper.IsNotWhiteSpace(name, nameof(name));
            ValidationHelper.AllItemsAreNotNull(properties, nameof(properties));
            ValidationHelper.IsNotNull(options, nameof(options));

            this.name = name;
            // The list is copied into an array, so later changes to the caller's list do not alter
            // this description.
            this.properties = new ReadOnlyCollection<PropertyDescription>(properties.ToArray());
            Description = options.Description;
        }

        public bool IsAnonymous
        {
            get
            {
                // True when no name was given; WebServiceDescription rejects such types in its
                // type list.
                return Name == null; 
            }
        }

        public string Name
        {
            get { return name; }
        }

        public ReadOnlyCollection<PropertyDescription> Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Virtual so that subclasses can mark primitive types, which WebServiceDescription lets
        /// endpoints use without listing them.
        /// </summary>
        public virtual bool IsPrimitive
        {
            get { return false; }
        }

        public LocalizableString Description { get; }

        public override TResult Accept<TResult>(ITypeDescriptionBaseVisitor<TResult> visitor)
        {
            ValidationHelper.IsNotNull(visitor, nameof(visitor));

            return visitor.Visit(this);
        }

        public override JToken Project(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, nameof(@object));
            ValidationHelper.IsNotNull(context, nameof(context));

            JObject jObject = new JObject();

            foreach (var property in properties)
            {
                // JObject.Add throws when a property name is already present, so property names
                // must be unique within a type.
                jObject.Add(property.Name, property.GetValue(@object,context));
            }

            return jObject;
        }
    }
}

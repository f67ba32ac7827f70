/*
 * Describes a property that holds a single value. GetValue reads the raw value from the object
 * through IPropertyValue and turns it into JSON with the return type's Project. Accept hands this
 * instance to the visitor for double dispatch.
 */
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed partial class SimplePropertyTypeDescription : PropertyTypeDescription
    {
        private readonly IPropertyValue<object> value;
        private readonly TypeDescriptionBase returnType;

        public SimplePropertyTypeDescription(
            IPropertyValue<object> value,
            TypeDescriptionBase returnType,
            SimplePropertyTypeDescriptionOptions options)
        {
            ValidationHelper.IsNotNull(value, nameof(value));
            ValidationHelper.IsNotNull(returnType, nameof(returnType));

            this.value = value;
            this.returnType = returnType;
            // Only the example is taken from the options.
            Example = options.Example;
        }

        public TypeDescriptionBase ReturnType
        {
            get { return returnType; }
        }
        
        public object Example { get; }


        public override JToken GetValue(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, nameof(@object));
            ValidationHelper.IsNotNull(context, nameof(context));

            var simpleValue = value.GetValue(@object, context);

            // A null raw value short-circuits to a null token, so Project, which validates its
            // input, never receives null.
            if (simpleValue == null)
            {
                return null;
            }

            return returnType.Project(simpleValue, context);
        }

        public override TResult Accept<TResult>(IPropertyTypeDescriptionVisitor<TResult> visitor)
        {
            ValidationHelper.IsNotNull(visitor, nameof(visitor));

            return visitor.Visit(this);
        }
    }
}

/*
 * Base of all type descriptions: Project turns an object into JSON, and Accept dispatches to a
 * visitor.
 */
using Newtonsoft.Json.Linq;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public abstract class TypeDescriptionBase
    {
        public abstract JToken Project(object @object, IPublicationRequestContext context);

        public abstract TResult Accept<TResult>(ITypeDescriptionBaseVisitor<TResult> visitor);
    }
}

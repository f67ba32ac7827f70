/*
 * Gives binding expressions the object being published, plus service lookup through
 * IServiceProvider.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public interface IPropertyValueEvaluationContext<T> : IServiceProvider
{
    T CurrentObject { get; }
}

/*
 * Entry point for binding a property to a value computed from the current object of type T. Each
 * Bind method or EndpointLink picks the kind of property (simple value, collection, data source or
 * endpoint link) and returns the builder for that kind. WithDescription keeps the caller on this
 * interface, so a description can be set before binding.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public interface IPropertyDescriptionBuilderWithEvaluationContext<T>
{
    SimplePropertyTypeDescriptionBuilder<TResult> BindTo<TResult>(
        Func<IPropertyValueEvaluationContext<T>, TResult> expression);

    CollectionPropertyTypeDescriptionBuilder<TElement> BindToCollection<TElement>(
        Func<IPropertyValueEvaluationContext<T>, IEnumerable<TElement>> expression);

    DataSourcePropertyTypeDescriptionBuilder<TDataSource> BindToDataSource<TDataSource>(
        Func<IPropertyValueEvaluationContext<T>, TDataSource> expression)
        where TDataSource : IDataSource;

    EndpointLinkPropertyTypeDescriptionBuilder EndpointLink<TIdentifier>(
        Func<IPropertyValueEvaluationContext<T>, TIdentifier> expression);

    IPropertyDescriptionBuilderWithEvaluationContext<T> WithDescription(
        LocalizableString description);
}

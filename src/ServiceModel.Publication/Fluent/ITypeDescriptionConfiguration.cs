/*
 * Reusable configuration object that fills in a type builder for T.
 */
namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public interface ITypeDescriptionConfiguration<T>
{
    void Configure(TypeDescriptionBuilder<T> builder);
}

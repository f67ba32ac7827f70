/*
 * Visitor over the two type description kinds: enums and object types.
 */
namespace FendaVia.Em2s.ServiceModel.Publication;

public interface ITypeDescriptionBaseVisitor<out TResult>
{
    TResult Visit(EnumDescription enumDescription);

    TResult Visit(TypeDescription type);
}

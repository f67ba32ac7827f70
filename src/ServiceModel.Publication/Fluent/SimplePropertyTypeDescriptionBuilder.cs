/*
 * Builds the description of a property whose value is one TResult, computed by a delegate over the
 * current object. CreateFrom wraps the delegate in an adapter that implements
 * IPropertyValue<object>. The fluent methods record an example, a description that goes to the
 * owning property builder, and optional callbacks for a complex or enum return type. Build picks
 * the return type in this order: the Returns callback, then the ReturnsEnum callback, then the
 * primitive type resolved in the constructor, and it throws if none applies.
 */
using FendaVia.Em2s.Core.Common.Reflection;
using FendaVia.Em2s.Core.Common.Validation;

namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

public sealed class SimplePropertyTypeDescriptionBuilder<TResult> : IPropertyTypeDescriptionBuilder
{
    private readonly IPropertyDescriptionBuilder property;
    private readonly IPropertyValue<object> value;
    /// <summary>
    /// Primitive type looked up from the non-nullable form of TResult. A null here means Build
    /// needs Returns or ReturnsEnum to have been called.
    /// </summary>
    private readonly TypeDescriptionBase? returnType;
    private readonly SimplePropertyTypeDescriptionOptions options;

    /// <summary>
    /// Both callbacks can be set, but Build uses only one, and returnTypeBuilder takes precedence
    /// over returnEnumBuilder.
    /// </summary>
    private Action<TypeDescriptionBuilder<TResult>>? returnTypeBuilder;
    private Action<EnumDescriptionBuilder<TResult>>? returnEnumBuilder;

    private SimplePropertyTypeDescriptionBuilder(
        IPropertyDescriptionBuilder property,
        IPropertyValue<object> value)
    {
        ValidationHelper.IsNotNull(property, nameof(property));
        ValidationHelper.IsNotNull(value, nameof(value));

        this.property = property;
        this.value = value;
        returnType = PrimitiveTypes.Get(ReflectionHelper.GetNonNullableType(typeof(TResult)));
        options = new SimplePropertyTypeDescriptionOptions();
    }

    public SimplePropertyTypeDescriptionBuilder<TResult> WithDescription(
        LocalizableString description)
    {
        ValidationHelper.IsNotNull(description, nameof(description));

        // The description belongs to the property, not to its type, so it is stored on the owning
        // property builder.
        property.WithDescription(description);
        return this;
    }

    public SimplePropertyTypeDescriptionBuilder<TResult> WithExample(object value)
    {
        options.Example = value;
        return this;
    }

    public SimplePropertyTypeDescriptionBuilder<TResult> Returns(
        Action<TypeDescriptionBuilder<TResult>> typeBuilder)
    {
        ValidationHelper.IsNotNull(typeBuilder, nameof(typeBuilder));

        returnTypeBuilder = typeBuilder;
        return this;
    }

    public SimplePropertyTypeDescriptionBuilder<TResult> ReturnsEnum(
        Action<EnumDescriptionBuilder<TResult>> enumBuilder)
    {
        ValidationHelper.IsNotNull(enumBuilder, nameof(enumBuilder));

        returnEnumBuilder = enumBuilder;
        return this;
    }

    PropertyTypeDescription IPropertyTypeDescriptionBuilder.Build()
    {
        TypeDescriptionBase returnType;

        if (returnTypeBuilder != null)
        {
            // A new builder is made on every Build, so the callback runs again each time Build is
            // called.
            var builder = new TypeDescriptionBuilder<TResult>(null!);
            returnTypeBuilder(builder);

            returnType = ((ITypeDescriptionBuilder) builder).Build();
        }
        else if (returnEnumBuilder != null)
        {
            var builder = new EnumDescriptionBuilder<TResult>();
            returnEnumBuilder(builder);

            returnType = ((ITypeDescriptionBuilder) builder).Build();
        }
        else
        {
            // Reached only when neither callback was set. With no primitive match the value cannot
            // be described, so the error names the property and points to Returns.
            if (this.returnType == null)
                throw new InvalidOperationException(
                    PublicationFluentResources.NoComplexTypeConfiguredForProperty
                        .FormatCurrentUICulture(property.Name, nameof(Returns)));

            returnType = this.returnType;
        }

        return new SimplePropertyTypeDescription(value, returnType, options);
    }

    /// <summary>
    /// T is the type of the object that declares the property. It stays on the adapter so that the
    /// untyped object can be cast back when the value is read.
    /// </summary>
    internal static SimplePropertyTypeDescriptionBuilder<TResult> CreateFrom<T>(
        IPropertyDescriptionBuilder property,
        Func<IPropertyValueEvaluationContext<T>, TResult> expression)
    {
        ValidationHelper.IsNotNull(property, nameof(property));
        ValidationHelper.IsNotNull(expression, nameof(expression));

        return new SimplePropertyTypeDescriptionBuilder<TResult>(
            property,
            new ExpressionToValue<T>(expression));
    }

    private sealed class ExpressionToValue<T> : IPropertyValue<object>
    {
        private readonly Func<IPropertyValueEvaluationContext<T>, TResult> expression;

        public ExpressionToValue(Func<IPropertyValueEvaluationContext<T>, TResult> expression)
        {
            ValidationHelper.IsNotNull(expression, nameof(expression));

            this.expression = expression;
        }

        public object GetValue(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, nameof(@object));
            ValidationHelper.IsNotNull(context, nameof(context));

            // The cast throws InvalidCastException if the published object is not a T. The result
            // is boxed to object to fit the untyped IPropertyValue contract.
            return expression(new PropertyValueContext<T>((T) @object, context))!;
        }
    }
}

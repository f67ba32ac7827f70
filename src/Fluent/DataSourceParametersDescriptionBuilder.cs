namespace FendaVia.Em2s.ServiceModel.Publication.Fluent;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// <para>
/// Builds a <see cref="DataSourceParameterDescription"/> collection.
/// </para>
/// <para>
/// This type cannot be inherited.
/// </para>
/// </summary>
/// <remarks>
/// Inherited classes of <see cref="DataSourceParameterDescription"/> are not supported by the
/// current version.
/// </remarks>
public sealed class DataSourceParametersDescriptionBuilder
{
    #region Instance Initialization

    /// <summary>
    /// <para>
    /// Initializes a new <see cref="DataSourceParametersDescriptionBuilder"/> instance.
    /// </para>
    /// </summary>
    /// <param name="property">
    /// <para>
    /// The <see cref="IPropertyDescriptionBuilder"/> to build a <see cref="PropertyDescription"/>
    /// for.
    /// </para>
    /// </param>
    internal DataSourceParametersDescriptionBuilder(IPropertyDescriptionBuilder property)
    {
        // The owning property is kept only so that a duplicate-name error can name it.
        ValidationHelper.IsNotNull(property, nameof(property));
        this.property = property;
        // Keyed by parameter name so that a second declaration with the same name is rejected
        // instead of replacing the first builder.
        this.parameters = new Dictionary<string, DataSourceParameterDescriptionBuilder>();
    }

    #endregion

    #region Instance Methods

    /// <summary>
    /// <para>
    /// Marks a particular parameter as required.
    /// </para>
    /// </summary>
    /// <typeparam name="T">
    /// The data source parameter type.
    /// </typeparam>
    /// <param name="name">
    /// The data source parameter name.
    /// </param>
    /// <returns>
    /// A new <see cref="DataSourceParameterDescriptionBuilder"/> instance.
    /// </returns>
    /// <exception cref="ArgumentException">
    /// <para>
    /// <typeparamref name="T"/> is not a primitive type.
    /// </para>
    /// <para>- or -</para>
    /// <para>
    /// <paramref name="name"/> is already declared.
    /// </para>
    /// </exception>
    public DataSourceParameterDescriptionBuilder Declare<T>(string name)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
        // Only types known to PrimitiveTypes are accepted. A null result means T has no primitive
        // description.
        TypeDescription type = PrimitiveTypes.Get(typeof(T));

        // The type check runs before the name check, so a non-primitive type is reported even when
        // the name is also already taken.
        if (type == null)
        {
            throw new ArgumentException(
                StringHelper.FormatCurrentUICulture(
                    FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources.DataSourceTypeIsNotPrimitive,
                    typeof(T).FullName,
                    name),
                nameof(T));
        }
        else if (parameters.ContainsKey(name))
        {
            throw new ArgumentException(
                StringHelper.FormatCurrentUICulture(
                    FendaVia.Em2s.ServiceModel.Publication.Fluent.PublicationFluentResources.DataSourceParameterAlreadyDeclared,
                    name,
                    property.Name),
                nameof(name));
        }

        DataSourceParameterDescriptionBuilder parameter
            = new DataSourceParameterDescriptionBuilder(type, name);

        // The builder is stored before it is returned, so settings the caller applies to it
        // afterwards still reach Build.
        parameters.Add(name, parameter);
        return parameter;
    }

    /// <summary>
    /// <para>
    /// Builds the <see cref="DataSourceParameterDescription"/> collection.
    /// </para>
    /// </summary>
    internal IReadOnlyList<DataSourceParameterDescription> Build()
        => parameters.Values.Select(parameter => parameter.Build()).ToArray();

    #endregion

    #region Private Instance Fields

    private readonly IPropertyDescriptionBuilder property;
    private readonly IDictionary<string, DataSourceParameterDescriptionBuilder> parameters;

    #endregion
}

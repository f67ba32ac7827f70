/*
 * Builds the description of a collection-valued property for the fluent publication API.
 * CreateFrom wraps a delegate, which takes a typed evaluation context and yields the elements,
 * into an untyped IPropertyValue. The private constructor then looks up a primitive description
 * for TElement. A caller may add a description and may register a callback with ForEachReturns
 * that configures a complex element type. Build, reachable only through
 * IPropertyTypeDescriptionBuilder, prefers that callback over the primitive type and fails when
 * neither is available.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FendaVia.Em2s.ServiceModel.Publication.Fluent
{
    public class CollectionPropertyTypeDescriptionBuilder<TElement> : IPropertyTypeDescriptionBuilder
    {
        #region Constructors

        /// <summary>
        /// Private, so instances are created only through CreateFrom, which wraps the delegate
        /// before calling here.
        /// </summary>
        private CollectionPropertyTypeDescriptionBuilder( IPropertyDescriptionBuilder property, IPropertyValue<IEnumerable> value )
        {
            ValidationHelper.IsNotNull( property, "property" );
            ValidationHelper.IsNotNull( value, "value" );

            this.property = property;
            this.value = value;

            // For a TElement with no primitive description this field ends up null; the
            // constructor accepts that, and Build decides later whether a ForEachReturns callback
            // makes up for it.
            elementType = PrimitiveTypes.Get( typeof (TElement) );
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The description is not kept here but forwarded to the owning property builder; returning
        /// this lets the caller keep chaining before ForEachReturns.
        /// </summary>
        public CollectionPropertyTypeDescriptionBuilder<TElement> WithDescription( LocalizableString description )
        {
            ValidationHelper.IsNotNull( description, "description" );
            property.WithDescription( description );
            return this;
        }

        /// <summary>
        /// Only stores the callback; it runs inside Build, so a second call replaces the first.
        /// Returning void makes this the last call in a chain.
        /// </summary>
        public void ForEachReturns( Action<TypeDescriptionBuilder<TElement>> elementTypeBuilder )
        {
            ValidationHelper.IsNotNull( elementTypeBuilder, "elementTypeBuilder" );
            this.elementTypeBuilder = elementTypeBuilder;
        }

        #endregion

        #region IPropertyTypeDescriptionBuilder implementation

        PropertyTypeDescription IPropertyTypeDescriptionBuilder.Build()
        {
            TypeDescription elementType;
            if ( elementTypeBuilder != null )
            {
                // A fresh element builder is made on every Build and handed to the stored
                // callback, which configures it before its own Build runs through the interface;
                // the result is cast to TypeDescription.
                var typeBuilder = new TypeDescriptionBuilder<TElement>( null );
                elementTypeBuilder( typeBuilder );
                elementType = (TypeDescription) ( (ITypeDescriptionBuilder) typeBuilder ).Build();
            }
            else
            {
                // Reached when no callback was registered and TElement has no primitive
                // description, for example a custom class element without ForEachReturns; the
                // message names the property and the method to call.
                if ( this.elementType == null ) 
                    throw new InvalidOperationException( StringHelper.FormatCurrentUICulture( Fluent.PublicationFluentResources.NoComplexTypeConfiguredForProperty,
                                                                                              property.Name, "ForEachReturns" ) );
                elementType = this.elementType;
            }

            return new CollectionPropertyTypeDescription( value, elementType );
        }

        #endregion

        #region Friends

        /// <summary>
        /// T is the type of the object owning the property; the typed delegate is wrapped so the
        /// collection description can hold it as an IPropertyValue&lt;IEnumerable&gt;.
        /// </summary>
        internal static CollectionPropertyTypeDescriptionBuilder<TElement> CreateFrom<T>( IPropertyDescriptionBuilder property, Func<IPropertyValueEvaluationContext<T>, IEnumerable<TElement>> expression )
        {
            ValidationHelper.IsNotNull( property, "property" );
            ValidationHelper.IsNotNull( expression, "expression" );

            var value = new ExpressionToValue<T>( expression );
            return new CollectionPropertyTypeDescriptionBuilder<TElement>( property, value );
        }

        #endregion

        #region Types

        private sealed class ExpressionToValue<T> : IPropertyValue<IEnumerable>
        {
            public ExpressionToValue( Func<IPropertyValueEvaluationContext<T>, IEnumerable<TElement>> expression )
            {
                ValidationHelper.IsNotNull( expression, "expression" );

                this.expression = expression;
            }

            #region IPropertyValue implementation

            public IEnumerable GetValue( object @object, IPublicationRequestContext context )
            {
                ValidationHelper.IsNotNull( @object, "object" );
                ValidationHelper.IsNotNull( context, "context" );

                // The object is cast to T only here, so an object of another type fails with
                // InvalidCastException when the value is read, not when the builder is set up.
                return expression( new PropertyValueContext<T>( (T) @object, context ) );
            }

            #endregion

            #region Internal data

            private readonly Func<IPropertyValueEvaluationContext<T>, IEnumerable<TElement>> expression;

            #endregion
        }

        #endregion

        #region Internal data

        private readonly IPropertyDescriptionBuilder property;
        private readonly IPropertyValue<IEnumerable> value;
        private readonly TypeDescription elementType;
        /// <summary>
        /// The only mutable field; it stays null unless ForEachReturns is called.
        /// </summary>
        private Action<TypeDescriptionBuilder<TElement>> elementTypeBuilder;

        #endregion
    }
}

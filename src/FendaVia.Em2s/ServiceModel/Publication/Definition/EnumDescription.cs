using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents an enumeration with respect to a <i>HDL</i> type.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    public sealed class EnumDescription : TypeDescriptionBase
    {
        readonly ReadOnlyCollection<EnumValueDescription> values;
        readonly LocalizableString description;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumDescription"/> class with the specified values and options.
        /// </summary>
        /// <param name="values">The specified values.</param>
        /// <param name="options">The options.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="values" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="options" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public EnumDescription(IReadOnlyList<EnumValueDescription> values, EnumOptions options)
        {
            ValidationHelper.AllItemsAreNotNull(values, "values");

            // Names must be unique under default string equality, so "Open" and "open" count as
            // distinct. A repeated name would leave one JSON value mapped to several conditions.
            if (values.GroupBy(value => value.Name).Any(group => group.Count() > 1))
	        {
                throw new ArgumentException(PublicationResources.DuplicatedEnumValues, "values");
	        }

            // The order of values is kept, and Project depends on it.
            this.values = values.ToReadOnlyCollection();
            this.description = options.Description;
        }

        /// <summary>
        /// Gets the values of the enumeration.
        /// </summary>
        /// <value>The values of the enumeration.</value>
        public ReadOnlyCollection<EnumValueDescription> Values
        {
            get { return values; }
        }

        /// <summary>
        /// May be null when the options leave it unset.
        /// </summary>
        public LocalizableString Description
        {
            get { return description; }
        }

        /// <summary>
        /// Accepts the specified visitor to visit the current element.
        /// </summary>
        /// <param name="visitor">The specified visitor.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="visitor" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        public override TResult Accept<TResult>(ITypeDescriptionBaseVisitor<TResult> visitor)
        {
            ValidationHelper.IsNotNull(visitor, "visitor");

            return visitor.Visit(this);
        }

        /// <summary>
        /// Gets the JSON.NET token representation of the specified object.
        /// </summary>
        /// <param name="object">A reference to the object.</param>
        /// <param name="context">The context for the publication request.</param>
        /// <returns>A <see langword="JSON.NET"/> token with the projected representation of the object.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="object" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>- or -</para>
        /// <para><paramref name="context" /> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        /// <exception cref="PublicationException">The JSON value representation cannot be projected.</exception>
        public override JToken Project(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(@object, "object");
            ValidationHelper.IsNotNull(context, "context");

            // Values are tested in declaration order and the first matching condition wins, so
            // overlapping conditions resolve to the earlier value.
            foreach (EnumValueDescription value in values)
            {
                if (value.IsTrue(@object, context))
                {
                    return new JValue(value.Name);
                }
            }

            // When no condition holds, the result is null rather than an exception.
            return null;
        }
    }
}

/*
 * Pairs an enumeration value's name with the condition that selects it. EnumDescription.Project
 * calls IsTrue on each value in order and emits the name of the first value that matches.
 */
using System;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    public sealed class EnumValueDescription
    {
        readonly string name;
        readonly IEnumValueCondition condition;

        public EnumValueDescription(string name, IEnumValueCondition condition, EnumValueOptions options)
        {
            ValidationHelper.IsNotNullOrWhiteSpace(name, "name");
            ValidationHelper.IsNotNull(condition, "condition");
            ValidationHelper.IsNotNull(options, "options");
            
            this.name = name;
            this.condition = condition;
            this.Description = options.Description;
        }

        public string Name
        {
            get { return name; }
        }

        public LocalizableString Description
        {
            get;
        }

        /// <summary>
        /// Only the context is checked here. The object, which may be null, goes straight to the
        /// condition, and the condition alone decides the result.
        /// </summary>
        public bool IsTrue(object @object, IPublicationRequestContext context)
        {
            ValidationHelper.IsNotNull(context, "context");

            return condition.IsTrue(@object, context);
        }

        /// <summary>
        /// Returns the name of this enumeration value.
        /// </summary>
        /// <returns>A <see cref="T:System.String" /> containing the name of this enumeration value.</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}

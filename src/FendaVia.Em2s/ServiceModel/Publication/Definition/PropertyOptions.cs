namespace FendaVia.Em2s.ServiceModel.Publication
{
    /// <summary>
    /// Represents the options for defining a property.
    /// </summary>
    public sealed class PropertyOptions
    {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public LocalizableString Description { get; set; }
    }
}

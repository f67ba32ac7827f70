namespace FendaVia.Em2s.ServiceModel.Publication;

/// <summary>
/// Represents the contact of a published web service.
/// </summary>
public sealed class WebServiceContact
{
    /// <summary>
    /// Initializes a new instance of the <see cref="WebServiceContact"/> class.
    /// </summary>
    /// <param name="name">The name of the contact.</param>
    /// <param name="email">The email address of the contact.</param>
    /// <exception cref="ArgumentNullException"><paramref name="name"/> or <paramref name="email"/> is <c>null</c>.</exception>
    public WebServiceContact(string name, string email)
    {
        ValidationHelper.IsNotNullOrWhiteSpace(name, nameof(name));
        ValidationHelper.IsNotNullOrWhiteSpace(email, nameof(email));

        Name = name;
        Email = email;
    }

    /// <summary>
    /// Gets the name of the contact.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the email address of the contact.
    /// </summary>
    public string Email { get; }
}

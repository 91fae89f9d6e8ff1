namespace Encore.Service.Clients
{
    /// <summary>
    /// An HTTP client that can also obtain the keys that sign its requests.
    /// </summary>
    internal interface IEncoreAuthenticationHttpClient
        : IHttpClient, IEncoreAuthenticationProvider
    {
    }
}

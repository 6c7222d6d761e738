namespace Ace.Configuration
{
    /// <summary>
    /// The configuration an application is built with.
    /// </summary>
    public interface IApplicationConfiguration
    {
    }
}

namespace Alteza.Mobile.Cross.Helpers
{
    /// <summary>
    /// Gives views the objects of the app's container.
    /// </summary>
    public class ServiceLocator
    {
        public static ServiceLocator Locator { get; } = new ServiceLocator();

        public T Resolve<T>() where T : class
        {
            return Startup.Resolve<T>();
        }
    }
}

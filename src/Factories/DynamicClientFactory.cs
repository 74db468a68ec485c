/*
 * Creates client channels from a binding and address given at run time instead of configuration,
 * reusing the cached ChannelFactory for the same address and contract.
 */
namespace Framework.ServiceLocator.Factories
{
    using System.ServiceModel.Channels;
    using Framework.ServiceLocator.Models;
    public static class DynamicClientFactory
    {
        public static T GetChannel<T>(Binding binding, string address)
        {
            var factory = ChannelFactoryCache.GetChannelFactory<T>(binding, address);
            return factory.CreateChannel();
        }
        public static T GetChannel<T>(ServiceInformation serviceInformation)
        {
            // Stores the built binding back on serviceInformation, so later calls with the same
            // object reuse it.
            serviceInformation.Binding = serviceInformation.Binding ?? serviceInformation.BindingType.ToBinding();
            var factory = ChannelFactoryCache.GetChannelFactory<T>(serviceInformation.Binding, serviceInformation.GetUri());
            return factory.CreateChannel();
        }
    }
}

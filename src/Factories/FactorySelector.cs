/*
 * Chooses how a channel is created when the caller supplies none, from the DefaultFactory setting
 * read once when the type is first used. The choice stays fixed for the process, since the backing
 * field is readonly.
 */
namespace Framework.ServiceLocator.Factories
{
    using System;
    using System.Configuration;
    public static class FactorySelector
    {
        private static readonly ClientFactoryType ClientFactoryTypeBacking = Settings.Default.DefaultFactory;
        internal static ClientFactoryType ClientFactoryType
        {
            get { return ClientFactoryTypeBacking; }
        }
        
        internal static Func<TContract, TContract> GetDefaultFactory<TContract>(string key)
        {
            switch (ClientFactoryType)
            {
                case ClientFactoryType.ServiceModelConfig:
                    // The returned delegate ignores its contract argument and looks the endpoint
                    // up by key or contract type alone.
                    return contract => ServiceModelConfigClientFactory.GetChannel<TContract>(key);
                case ClientFactoryType.FrameworkConfig:
                    return contract => FrameworkConfigClientFactory.GetChannel<TContract>(key);
            }
            // Reached for any enum value not handled above.
            throw new ConfigurationErrorsException(string.Format("DefaultFactory {0} is not supported. Set it to a valid value with Settings.Default.DefaultFactory.", ClientFactoryType));
        }

        public static TContract GetChannel<TContract>(TContract contract, string key)
        {
            return GetDefaultFactory<TContract>(key).Invoke(contract);
        }
    }
}

/*
 * Runs one call against a service contract and always releases the channel afterward. The channel
 * comes from the caller, from a supplied getChannel delegate, or from FactorySelector, in that
 * order. Any exception from the call is rethrown with throw, keeping its stack, after the
 * configured service's URI and binding type are stored in its Data whenever
 * FrameworkConfigClientFactory knows the contract or key.
 */
namespace Framework.ServiceLocator
{
    using System;
    using Framework.ServiceLocator.Factories;
    using Framework.ServiceLocator.Models;
    public static class ContractLocator
    {
        public static TData GetFromContract<TContract, TData>(this TContract contract, Func<TContract, TData> operation, string key = null, Func<TContract, TContract> getChannel = null)
        {
            var resolvedContract = ResolveContract(contract, key, getChannel);
            // Looked up by key or contract type even when the caller supplied the channel; a null
            // result only means no information is added on failure.
            var service = FrameworkConfigClientFactory.GetServiceInformation<TContract>(key);
            TData response = default(TData);
            try
            {
                response = operation(resolvedContract);
            }
            catch (Exception e)
            {
                if (service == null)
                {
                    throw;
                }
                // When the same exception passes through nested calls, the outer call's service
                // information replaces the inner one.
                AddInformation(service, e);
                throw;
            }
            finally
            {
                // Runs on success and failure alike; a contract the caller passed in is closed
                // too, so it cannot be reused after this call. Objects that are not IClientChannel
                // are left alone.
                ChannelFactoryCache.Close(resolvedContract);
            }
            return response;
        }
        private static void AddInformation(IServiceInformation serviceInformation, Exception ex)
        {
            ex.Data["Uri"] = serviceInformation.GetUri();
            ex.Data["BindingType"] = serviceInformation.BindingType;
        }
        internal static TContract ResolveContract<TContract>(TContract contract, string key, Func<TContract, TContract> getChannel)
        {
            // getChannel receives the contract, which is always null at that point.
            return (contract != null) ? contract : getChannel != null ? getChannel(contract) :
                FactorySelector.GetChannel(contract, key);
        }
        public static void RunContract<TContract>(this TContract contract, Action<TContract> operation, string key = null, Func<TContract, TContract> getChannel = null)
        {
            var resolvedContract = ResolveContract(contract, key, getChannel);
            var service = FrameworkConfigClientFactory.GetServiceInformation<TContract>(key);
            try
            {
                operation(resolvedContract);
            }
            catch (Exception e)
            {
                if (service == null)
                {
                    throw;
                }
                AddInformation(service, e);
                throw;
            }
            finally
            {
                ChannelFactoryCache.Close(resolvedContract);
            }
        }
        public static TData GetFromContract<TContract, TData>(Func<TContract, TData> action, string key = null, Func<TContract, TContract> getChannel = null) 
            where TContract : class
        {
            // default(TContract) is null for a class, so the channel is always resolved through
            // getChannel or FactorySelector.
            return GetFromContract(default(TContract), action, key, getChannel);
        }
        public static void RunContract<TContract>(Action<TContract> action, string key = null, Func<TContract, TContract> getChannel = null) 
            where TContract : class
        {
            RunContract(default(TContract), action, key, getChannel);
        }
    }
}

/*
 * Keeps one ChannelFactory per key for the life of the process, shared by every client factory, so
 * channels come from a factory built once. Factories are keyed either by address plus contract
 * type name or by endpoint configuration name plus address, and each gets ReaderQuotaExtension.
 * Close ends a channel after use: it tries a graceful close, aborts on failure, and disposes in
 * every case.
 */
namespace Framework.ServiceLocator.Factories
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using Framework.ServiceLocator.Behaviors;
    internal static class ChannelFactoryCache
    {
        /// <summary>
        /// Both key forms share this dictionary and nothing here removes entries; every read and
        /// write in this class goes through ChannelLock.
        /// </summary>
        internal static Dictionary<string, ChannelFactory> ChannelFactories { get; set; }
        private static object ChannelLock = new object();
        static ChannelFactoryCache()
        {
            ChannelFactories = new Dictionary<string, ChannelFactory>();
        }
        internal static ChannelFactory<T> GetChannelFactory<T>(Binding binding, string uri)
        {
            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }
            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullException("uri");
            }
            string key = uri + typeof(T).FullName;
            try
            {
                // A missing key is detected by catching KeyNotFoundException; the read is done
                // under the lock, as the dictionary is not safe to read during a write.
                lock (ChannelLock)
                {
                    return (ChannelFactory<T>)ChannelFactories[key];
                }
            }
            catch (KeyNotFoundException)
            {
                lock (ChannelLock)
                {
                    var channelFactory = new ChannelFactory<T>(binding, new EndpointAddress(uri));
                    channelFactory.Endpoint.Behaviors.Add(new ReaderQuotaExtension());
                    // WebHttpBinding needs WebHttpBehavior on the endpoint for REST-style calls;
                    // the other bindings do not get it.
                    if (binding is WebHttpBinding)
                    {
                        channelFactory.Endpoint.Behaviors.Add(new WebHttpBehavior());
                    }
                    ChannelFactories[key] = channelFactory;
                    return channelFactory;
                }
            }
        }
        internal static ChannelFactory<T> GetChannelFactory<T>(string endpointConfigurationName, string uri)
        {
            if (string.IsNullOrEmpty(endpointConfigurationName))
            {
                throw new ArgumentNullException("endpointConfigurationName");
            }
            if (string.IsNullOrEmpty(uri))
            {
                throw new ArgumentNullException("uri");
            }
            string key = endpointConfigurationName + uri;
            try
            {
                lock (ChannelLock)
                {
                    return (ChannelFactory<T>)ChannelFactories[key];
                }
            }
            catch (KeyNotFoundException)
            {
                lock (ChannelLock)
                {
                    var channelFactory = new ChannelFactory<T>(endpointConfigurationName, new EndpointAddress(uri));
                    channelFactory.Endpoint.Behaviors.Add(new ReaderQuotaExtension());
                    ChannelFactories[key] = channelFactory;
                    return channelFactory;
                }
            }
        }
        internal static void Close<T>(T clientClass)
        {
            if (clientClass == null)
            {
                return;
            }
            var clientChannel = clientClass as IClientChannel;
            if (clientChannel == null)
            {
                return;
            }
            // Close can throw on a faulted channel, so the catch falls back to Abort, which drops
            // the channel without waiting; Dispose then runs whatever happened.
            try
            {
                clientChannel.Close();
            }
            catch
            {
                clientChannel.Abort();
            }
            finally
            {
                clientChannel.Dispose();
            }
        }
    }
}

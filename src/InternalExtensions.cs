/*
 * Maps a BindingType to its WCF binding and URI scheme, builds service URIs from configured parts,
 * and checks that configured endpoints can be reached. GetUri feeds both channel creation and
 * Validate; Validate probes HTTP endpoints with a download and checks local MSMQ queues for
 * existence and transactional mode. The list helpers turn duplicate endpoints into configuration
 * errors.
 */
namespace Framework.ServiceLocator
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Messaging;
    using System.Net;
    using System.ServiceModel.Channels;
    using Framework.ServiceLocator.Adapters;
    using Framework.ServiceLocator.Factories;
    using Framework.ServiceLocator.Models;
    public static class InternalExtensions
    {
        public static Binding ToBinding(this BindingType bindingType)
        {
            switch (bindingType)
            {
                case BindingType.BasicHttpBinding:
                    return BindingFactory.GetHttpBinding();
                case BindingType.BasicHttpBindingKeepAliveOff:
                    return BindingFactory.GetKeepAliveOffHttpBinding();
                case BindingType.BasicHttpBindingSecure:
                    return BindingFactory.GetSecureHttpBinding();
                case BindingType.WebHttpBinding:
                    return BindingFactory.GetWebHttpBinding();
                case BindingType.WebHttpBindingSecure:
                    return BindingFactory.GetSecureWebHttpBinding();
                case BindingType.TransactionalNetMsmqBinding:
                    return BindingFactory.GetTransactionalNetMsmqBinding();
                case BindingType.NonTransactionalNetMsmqBinding:
                    return BindingFactory.GetNonTransactionalNetMsmqBinding();
                case BindingType.SrmpNetMsmqBinding:
                    return BindingFactory.GetSrmpNetMsmqBinding();
                case BindingType.NetNamedPipeBinding:
                    return BindingFactory.GetNetNamedPipeBinding();
                case BindingType.NetTcpBinding:
                    return BindingFactory.GetNetTcpBinding();
                case BindingType.MsmqIntegrationBinding:
                    return BindingFactory.GetMsmqIntegrationBinding();
                default:
                    // An unhandled binding type gives a null binding, which GetChannelFactory
                    // later rejects.
                    return default(Binding);
            }
        }
        public static T EndpointFirstOrDefault<T>(this IEnumerable<T> list, Func<T, bool> predicate)
        {
            // Returns the first match in enumeration order; for a dictionary's values that order
            // is not tied to the keys.
            return list.FirstOrDefault(predicate);
        }
        /// <summary>
        /// The contract parameter only appears in the error message; callers pass whatever they
        /// searched by, key or contract name.
        /// </summary>
        public static T EndpointSingleOrDefault<T>(this IEnumerable<T> list, Func<T, bool> predicate, string contract)
        {
            try
            {
                // SingleOrDefault throws InvalidOperationException when more than one item
                // matches; that case becomes a ConfigurationErrorsException naming the search
                // value.
                return list.SingleOrDefault(predicate);
            }
            catch (InvalidOperationException)
            {
                throw new ConfigurationErrorsException(string.Format(
                    "More than one endpoint exists with contract {0}.", contract));
            }
        }
        public static string ToProtocol(this BindingType bindingType)
        {
            switch (bindingType)
            {
                case BindingType.BasicHttpBinding:
                case BindingType.BasicHttpBindingKeepAliveOff:
                case BindingType.WebHttpBinding:
                    return "http://";
                case BindingType.BasicHttpBindingSecure:
                case BindingType.WebHttpBindingSecure:
                    return "https://";
                case BindingType.TransactionalNetMsmqBinding:
                case BindingType.NonTransactionalNetMsmqBinding:
                case BindingType.SrmpNetMsmqBinding:
                    return "net.msmq://";
                case BindingType.NetNamedPipeBinding:
                    return "net.pipe://";
                case BindingType.NetTcpBinding:
                    return "net.tcp://";
                case BindingType.MsmqIntegrationBinding:
                    return "msmq.formatname://";
            }
            // Unhandled types give null, which GetUri turns into a null URI.
            return default(string);
        }
        public static string GetUri(this IServiceInformation service)
        {
            if (service == null || service.Endpoint == null || service.Machine == null)
            {
                return default(string);
            }
            var protocol = ToProtocol(service.BindingType);
            if (protocol == null)
            {
                return default(string);
            }
            var builder = new UriBuilder
            {
                Host = service.Machine,
                Path = service.Endpoint,
                Scheme = protocol,
            };
            if (service.Port != 0)
            {
                builder.Port = service.Port;
            }
            return builder.Uri.ToString();
        }
        /// <summary>
        /// Throws ConfigurationErrorsException or FormatException when a check fails; TCP, named
        /// pipe and any unlisted binding type are not checked.
        /// </summary>
        public static void Validate(this IServiceInformation service)
        {
            switch (service.BindingType)
            {
                case BindingType.NonTransactionalNetMsmqBinding:
                case BindingType.MsmqIntegrationBinding:
                    ValidateMsmq(service.Machine, service.GetUri(), false);
                    break;
                case BindingType.TransactionalNetMsmqBinding:
                    ValidateMsmq(service.Machine, service.GetUri(), true);
                    break;
                case BindingType.BasicHttpBinding:
                case BindingType.BasicHttpBindingKeepAliveOff:
                case BindingType.BasicHttpBindingSecure:
                    ValidateHttp(service.GetUri());
                    break;
                case BindingType.WebHttpBinding:
                case BindingType.WebHttpBindingSecure:
                    ValidateHttp(service.GetUri(), "help");
                    break;
                case BindingType.SrmpNetMsmqBinding:
                    // SRMP is probed at the machine's msmq path over plain HTTP, where 501 Not
                    // Implemented counts as proof the host answers.
                    var uri = "http://"+service.Machine;
                    ValidateHttp(uri, "msmq", HttpStatusCode.NotImplemented);
                    break;
                case BindingType.NetTcpBinding:
                case BindingType.NetNamedPipeBinding:
                    break;
            }
        }
        private static void ValidateHttp(string uri, string path=null, HttpStatusCode expected = HttpStatusCode.OK)
        {
            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    uri = uri.EndsWith("/")?(uri+path):(uri+"/"+path);
                }
                WebClientAdapter.DownloadString(uri);
            }
            catch (WebException e)
            {
                var httpWebResponseAdapter = e.Response as HttpWebResponseAdapter;
                if (httpWebResponseAdapter != null
                    && httpWebResponseAdapter.StatusCode == expected)
                {
                    return;
                }
                throw new ConfigurationErrorsException("Error trying to reach " + uri + " - " + e.Message, e);
            }
            catch (Exception e)
            {
                // Every other exception is wrapped with the probed URI in the message.
                throw new ConfigurationErrorsException("Error trying to reach " + uri + " - " + e.Message, e);
            }
        }
        public static string GetQueueName(this string uri)
        {
            var start = uri.IndexOf("private/", StringComparison.OrdinalIgnoreCase);
            if (start < 0)
            {
                return null;
            }
            return @".\private$\" + uri.Substring(start + "private/".Length);
        }
        private static void ValidateMsmq(string machine, string uri, bool transactionalExpected)
        {
            // Queues on other machines are not checked; the comparison is exact, so LOCALHOST or a
            // host name also skips the check.
            if (machine != "localhost")
            {
                return;
            }
            var queue = uri.GetQueueName();
            if (queue == null)
            {
                throw new FormatException("uri is not a valid private queue: "+uri);
            }
            if (!MessageQueue.Exists(queue))
            {
                throw new ConfigurationErrorsException("The queue specified in " + uri + " was not found.");
            }
            using (var messageQueue = new MessageQueue(queue))
            {
                string transactional = (transactionalExpected ? "transactional" : "non-transactional");
                // Example: TransactionalNetMsmqBinding against a non-transactional queue throws
                // here, since exactly-once delivery needs a transactional queue.
                if (messageQueue.Transactional != transactionalExpected)
                {
                    throw new ConfigurationErrorsException("The queue specified in " + uri + " is not "+transactional+" as expected by the sender.");
                }
            }
        }
        /// <summary>
        /// Compares with default(T) through EqualityComparer, so it works for value and reference
        /// types. Example: 0.GetValueIfDefault(() =&gt; 5) returns 5, while 3 returns 3 without
        /// calling newValue.
        /// </summary>
        public static T GetValueIfDefault<T>(this T localValue, Func<object> newValue)
        {
            if (EqualityComparer<T>.Default.Equals(localValue, default(T)))
            {
                return (T)newValue();
            }
            return localValue;
        }
    }
}

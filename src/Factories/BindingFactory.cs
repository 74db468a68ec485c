/*
 * Builds a new WCF Binding for each supported transport on every call, each with its received
 * message size raised to int.MaxValue. InternalExtensions.ToBinding picks a builder from a
 * BindingType, and ChannelFactoryCache hands the result to a ChannelFactory. Most builders also
 * take a fresh set of unlimited reader quotas, and the MSMQ builders share one set of retry
 * settings read from configuration.
 */
namespace Framework.ServiceLocator.Factories
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.MsmqIntegration;
    using System.Xml;
    using Framework.Configuration;
    public static class BindingFactory
    {
        /// <summary>
        /// Used for every size and quota limit below, so message size, buffer sizes, array length,
        /// string length and nesting depth are bounded only by int.MaxValue.
        /// </summary>
        private const int MaxSize = int.MaxValue;
        internal static Binding GetSecureHttpBinding()
        {
            var binding = new BasicHttpBinding();
            // Transport security needs an https address, which ToProtocol gives for
            // BasicHttpBindingSecure.
            binding.Security.Mode = BasicHttpSecurityMode.Transport;
            binding.MaxReceivedMessageSize = MaxSize;
            binding.ReaderQuotas = GetReaderQuotas();
            return binding;
        }
        internal static Binding GetKeepAliveOffHttpBinding()
        {
            // Holds only an HTTP transport element with keep-alive off, so each request uses its
            // own connection; it gets none of the reader quotas the other HTTP builders set.
            var binding = new CustomBinding
            {
                Elements = 
				{
					new HttpTransportBindingElement
					{
						KeepAliveEnabled = false,
						MaxReceivedMessageSize = MaxSize,
						MaxBufferSize = MaxSize,
						MaxBufferPoolSize = MaxSize
					}
				}
            };
            return binding;
        }
        internal static Binding GetHttpBinding()
        {
            var binding = new BasicHttpBinding();
            binding.Security.Mode = BasicHttpSecurityMode.None;
            binding.MaxReceivedMessageSize = MaxSize;
            binding.ReaderQuotas = GetReaderQuotas();
            return binding;
        }
        /// <summary>
        /// Returns a new quota object on each call, so changing one binding's quotas leaves the
        /// others untouched.
        /// </summary>
        private static XmlDictionaryReaderQuotas GetReaderQuotas()
        {
            var quotas = new XmlDictionaryReaderQuotas
            {
                MaxArrayLength = MaxSize,
                MaxBytesPerRead = MaxSize,
                MaxDepth = MaxSize,
                MaxNameTableCharCount = MaxSize,
                MaxStringContentLength = MaxSize
            };
            return quotas;
        }
        internal static Binding GetTransactionalNetMsmqBinding()
        {
            var binding = new NetMsmqBinding();
            binding.Security.Mode = NetMsmqSecurityMode.None;
            // Exactly-once delivery needs a transactional queue; InternalExtensions.Validate
            // checks that a local queue for this binding type is transactional.
            binding.ExactlyOnce = true;
            SetRetrySettings(binding);
            binding.MaxReceivedMessageSize = MaxSize;
            binding.ReaderQuotas = GetReaderQuotas();
            return binding;
        }
        internal static Binding GetNonTransactionalNetMsmqBinding()
        {
            var binding = new NetMsmqBinding();
            binding.Security.Mode = NetMsmqSecurityMode.None;
            // Without exactly-once delivery the queue need not be transactional, and Validate
            // expects a non-transactional local queue.
            binding.ExactlyOnce = false;
            SetRetrySettings(binding);
            binding.TimeToLive = ConfiguredSettings.IntervalMsmqDeadLetter;
            binding.MaxReceivedMessageSize = MaxSize;
            binding.ReaderQuotas = GetReaderQuotas();
            return binding;
        }
        internal static Binding GetSrmpNetMsmqBinding()
        {
            var binding = new NetMsmqBinding();
            binding.Security.Mode = NetMsmqSecurityMode.None;
            binding.ExactlyOnce = false;
            SetRetrySettings(binding);
            binding.MaxReceivedMessageSize = MaxSize;
            binding.ReaderQuotas = GetReaderQuotas();
            // SRMP carries queue messages over HTTP, which is why Validate probes the machine's
            // msmq path over http instead of checking a local queue.
            binding.QueueTransferProtocol = QueueTransferProtocol.Srmp;
            return binding;
        }
        /// <summary>
        /// Error handling and receive retry count come from MSMQSettings.Default; retry cycles,
        /// their delay and the message time to live come from ConfiguredSettings. Callers run it
        /// before their own assignments, so a later assignment to the same property wins.
        /// </summary>
        private static void SetRetrySettings(MsmqBindingBase binding)
        {
            binding.ReceiveErrorHandling = MSMQSettings.Default.ReceiveErrorHandling;
            binding.MaxRetryCycles = ConfiguredSettings.MsmqRetryCount;
            binding.RetryCycleDelay = ConfiguredSettings.IntervalMsmqRetry;
            binding.TimeToLive = ConfiguredSettings.IntervalMsmqDeadLetter;
            binding.ReceiveRetryCount = MSMQSettings.Default.ReceiveRetryCount;
        }
        internal static Binding GetNetNamedPipeBinding()
        {
            var binding = new NetNamedPipeBinding
            {
                Security = { Mode = NetNamedPipeSecurityMode.None },
                MaxReceivedMessageSize = MaxSize,
                ReaderQuotas = GetReaderQuotas()
            };
            return binding;
        }
        internal static Binding GetNetTcpBinding()
        {
            var binding = new NetTcpBinding
            {
                Security = { Mode = SecurityMode.None },
                MaxReceivedMessageSize = MaxSize,
                ReaderQuotas = GetReaderQuotas()
            };
            return binding;
        }
        internal static Binding GetMsmqIntegrationBinding()
        {
            // No reader quotas are set here, unlike the NetMsmq builders.
            var binding = new MsmqIntegrationBinding();
            binding.Security.Mode = MsmqIntegrationSecurityMode.None;
            binding.MaxReceivedMessageSize = MaxSize;
            SetRetrySettings(binding);
            return binding;
        }
        public static Binding GetWebHttpBinding()
        {
            var binding = new WebHttpBinding
            {
                Security = { Mode = WebHttpSecurityMode.None },
                MaxReceivedMessageSize = MaxSize,
                ReaderQuotas = GetReaderQuotas()
            };
            return binding;
        }
        public static Binding GetSecureWebHttpBinding()
        {
            var binding = new WebHttpBinding
            {
                Security = { Mode = WebHttpSecurityMode.Transport },
                MaxReceivedMessageSize = MaxSize,
                ReaderQuotas = GetReaderQuotas()
            };
            return binding;
        }
    }
}

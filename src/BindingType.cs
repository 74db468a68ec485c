namespace Framework.ServiceLocator
{
	/// <summary>
	///     Enumeration that specifies a list of Frequently used Bindings that can
	///     be applied when <see cref="Framework.ServiceLocator.Models.ServiceInformation" /> Objects are serialized into the service store
	/// </summary>
	/// <remarks>
	///     This enumeration unfortunately exists in order to keep the relationship between
	///     the XML configuration and the binding objects that are constructed on the client.
	///     Additionally we can then guarantee backwards compatability with service registrations
	///     even if the changes to the underlying binding changes
	/// </remarks>
	public enum BindingType
	{
		/// <summary>
		/// Undefined binding type
		/// </summary>
		None,

		/// <summary>
		/// A basic HTTP binding
		/// </summary>
		BasicHttpBinding,

		/// <summary>
		/// A General TCP binding
		/// </summary>
		NetTcpBinding,

		/// <summary>
		/// Transactional nested MSMQ binding
		/// </summary>
		TransactionalNetMsmqBinding,

		/// <summary>
		/// No-transactional nested MSMQ binding
		/// </summary>
		NonTransactionalNetMsmqBinding,

		/// <summary>
		/// Shared Reliablity Messaging Protocol nested MSMQ binding
		/// </summary>
		SrmpNetMsmqBinding,

		/// <summary>
		/// General Named pipe binding
		/// </summary>
		NetNamedPipeBinding,

		/// <summary>
		/// Messagequeuing versions 2, 3 and 4 integration protocol
		/// </summary>
		MsmqIntegrationBinding,

		/// <summary>
		/// A basic HTTP binding that does not keep the client connection alive between requests
		/// </summary>
		BasicHttpBindingKeepAliveOff,

		/// <summary>
		/// A secure Basic Http Binding
		/// </summary>
		BasicHttpBindingSecure,

        /// <summary>
        /// Web HTTP Binding
        /// </summary>
        WebHttpBinding,

        /// <summary>
        /// Secure Web HTTP Binding
        /// </summary>
        WebHttpBindingSecure
    }
}

using System.ServiceModel.Channels;

namespace Framework.ServiceLocator.Models
{
	/// <summary>
	///     Concrete implementation of a service information container that
	///     can be used to describe a given WCF service endpoint without
	///     reverting to the use of .Net config
	/// </summary>
	public class ServiceInformation : IServiceInformation
	{
		#region Public Properties

		/// <summary>
		///     Gets or sets the contract that this service gives access to
		/// </summary>
		public string Contract { get; set; }

		/// <summary>
		///     Gets or sets the endpoint of this service
		/// </summary>
		public string Endpoint { get; set; }

		/// <summary>
		///     Gets or sets the machine that this service can be found on
		/// </summary>
		public string Machine { get; set; }

		/// <summary>
		///     Gets or sets the port of the service
		/// </summary>
		public int Port { get; set; }

        /// <summary>
        /// Gets or sets the service binding
        /// </summary>
	    public Binding Binding { get; set; }

        /// <summary>
        /// Gets or sets the binding type
        /// </summary>
	    public BindingType BindingType { get; set; }

		/// <summary>
		///     Gets or sets the optional Key of the service
		/// </summary>
		public string Key { get; set; }

		#endregion
	}
}

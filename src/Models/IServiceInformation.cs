using System.ServiceModel.Channels;

namespace Framework.ServiceLocator.Models
{
	/// <summary>
	///     Interface that describes an object that can be used to build the endpoint for services
	///     that are using the Framework RPC mechanism.
	/// </summary>
	/// <remarks>
	///     The interface has been chosen to satisfy the requirements of the WCFChannelFactory construction.  At a later date
	///     different service location 'helpers' may be created that allow us to use this same interface to invoke services
	///     based on other service location schemes such as DNS SRV or NAPTR records
	/// </remarks>
	public interface IServiceInformation
	{
		#region Public Properties

		/// <summary>
		///     Gets or sets the contract that this service gives access to
		/// </summary>
		string Contract { get; set; }

		/// <summary>
		///     Gets or sets the endpoint of this service
		/// </summary>
		string Endpoint { get; set; }

		/// <summary>
		///     Gets or sets the machine that this service can be found on
		/// </summary>
		string Machine { get; set; }

	    /// <summary>
	    ///     Gets or sets the binding used to communicate with this service
	    /// </summary>
	    Binding Binding { get; set; }

        /// <summary>
		///     Gets or sets the binding type
		/// </summary>
		BindingType BindingType { get; set; }

		/// <summary>
		///     Gets or sets the port of the service
		/// </summary>
		int Port { get; set; }

		/// <summary>
		///     Gets or sets the optional Key of the service
		/// </summary>
		string Key { get; set; }

		#endregion
	}
}

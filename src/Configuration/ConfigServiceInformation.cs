using System;
using System.Configuration;
using System.ServiceModel.Channels;
using Framework.Configuration;
using Framework.ServiceLocator.Models;

namespace Framework.ServiceLocator.Configuration
{
	/// <summary>
	///     Concrete implementation of a service information container that
	///     can be used to describe a given WCF service endpoint without
	///     reverting to the use of .Net config. Can be nested in other
	///     .Net Config Sections..
	/// </summary>
	/// <remarks>
	///     This class acts as a wrapper around the ConfigurationElement class in order to
	///     allow nested instances of elements in config files.
	/// </remarks>
	public class ConfigServiceInformation : ConfigurationElement, IServiceInformation, IConfigElement
	{
		#region Constant and Static Fields

		/// <summary>
		///     Constant for the 'contract' property of the element
		/// </summary>
		private const string ContractProperty = "contract";

		/// <summary>
		///     Constant for the 'endpoint' property of the element
		/// </summary>
		private const string EndpointProperty = "endpoint";

		/// <summary>
		///     Constant for the 'MachineAffinity' property of the element
		/// </summary>
		private const string MachineProperty = "machine";

		/// <summary>
		///     Constant for the 'BindingType' property of the element
		/// </summary>
		private const string BindingTypeProperty = "bindingType";

		/// <summary>
		///     Constant for the 'Port' property of the element
		/// </summary>
		private const string PortProperty = "port";

		/// <summary>
		///     Constant for the 'Key' property of the element
		/// </summary>
		private const string KeyProperty = "key";

		#endregion

		#region Fields

		/// <summary>
		///     The Contract that this service relates to
		/// </summary>
		private string _contract;

		/// <summary>
		///     The service endpoint
		/// </summary>
		private string _endpoint;

		/// <summary>
		///     The machine that this service endpoint relates to
		/// </summary>
		private string _machine;

		/// <summary>
		///     The port number
		/// </summary>
		private int _port;

		/// <summary>
		///     Binding Type
		/// </summary>
		private BindingType _bindingType;

		/// <summary>
		///     Binding
		/// </summary>
		private Binding _binding;

		/// <summary>
		///     A key that can be used to differentiate between multiple contracts
		/// </summary>
		private string _key;

		#endregion

		#region Public Properties

		/// <summary>
		///     Gets or sets the contract that this service gives access to
		/// </summary>
		[ConfigurationProperty(ContractProperty, IsRequired = true)]
		public string Contract
		{
			get
			{
				// The value found is stored back in the field, so later reads return the cached
				// copy instead of the configuration element's entry.
				return _contract = _contract.GetValueIfDefault(() => base[ContractProperty]);
			}
			set
			{
				// Writes the configuration entry and the cached field together so that reads and a
				// saved configuration agree.
				base[ContractProperty] = _contract = value;
			}
		}

		/// <summary>
		///     Gets or sets the endpoint of this service
		/// </summary>
		[ConfigurationProperty(EndpointProperty, IsRequired = true)]
		public string Endpoint
		{
			get
			{
				// Read and cached the same way as Contract.
				return _endpoint = _endpoint.GetValueIfDefault(() => base[EndpointProperty]);
			}
			set
			{
				base[EndpointProperty] = _endpoint = value;
			}
		}

		/// <summary>
		///     Gets or sets the machine that this service can be found on
		/// </summary>
		[ConfigurationProperty(MachineProperty, IsRequired = true)]
		public string Machine
		{
			get
			{
				return _machine = _machine.GetValueIfDefault(() => base[MachineProperty]);
			}
			set
			{
				base[MachineProperty] = _machine = value;
			}
		}
		
		/// <summary>
		///     Used to describe the binding type
		/// </summary>
		[ConfigurationProperty(BindingTypeProperty, IsRequired = true)]
		public BindingType BindingType
		{
			get
			{
				// The enum is cached in the field like the string properties.
				return _bindingType = _bindingType.GetValueIfDefault(() => base[BindingTypeProperty]);
			}
			set
			{
				base[BindingTypeProperty] = _bindingType = value;
			}
		}

	    /// <summary>
	    /// Gets or sets the service binding
	    /// </summary>
	    public Binding Binding
	    {
	        // Binding is not a configuration property, so it is never read from or written to the
	        // file. When none has been assigned, BindingType.ToBinding() runs on every read, and
	        // each call may yield a separate object.
	        get { return _binding ?? BindingType.ToBinding(); }
	        set { _binding = value; }
	    }

        /// <summary>
        ///     Gets or sets the optional Key of the service
        /// </summary>
        [ConfigurationProperty(KeyProperty, IsRequired = true)]
		public string Key
		{
			get
			{
				// Declared required, so a configuration entry without a key attribute fails to
				// load.
				return _key = _key.GetValueIfDefault(() => base[KeyProperty]);
			}
			set
			{
				base[KeyProperty] = _key = value;
			}
		}

		/// <summary>
		///     Gets or sets the port of the service
		/// </summary>
		[ConfigurationProperty(PortProperty, IsRequired = false, DefaultValue = 0)]
		public int Port
		{
			get
			{
				// Defaults to 0 when the attribute is absent.
				return _port = _port.GetValueIfDefault(() => base[PortProperty]);
			}
			set
			{
				base[PortProperty] = _port = value;
			}
		}

		#endregion
	}
}

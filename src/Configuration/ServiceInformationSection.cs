using System.Configuration;
using Framework.Configuration;

namespace Framework.ServiceLocator.Configuration
{
	/// <summary>
	///     Concrete implementation of a service information section that
	///     can be used to store a list of ConfigServiceInformation Nodes in the .config file
	/// </summary>
	public class ServiceInformationSection : ConfigurationSection
	{
		#region Constant and Static Fields

		/// <summary>
		///     Constant for the 'xmlns' attribute of this element
		/// </summary>
		private const string XmlNamespaceConfigurationPropertyName = "xmlns";

		/// <summary>
		///     Constant for the 'services' property of this element
		/// </summary>
		private const string ServicesPropertyName = "services";

		/// <summary>
		///     Standard item name used when adding an service binding
		/// </summary>
		private const string AddItemName = "add";

		/// <summary>
		///     Standard item name used when clearing an service binding
		/// </summary>
		private const string ClearItemsName = "clear";

		/// <summary>
		///     Standard item name used when removing an service binding
		/// </summary>
		private const string RemoveItemName = "remove";

		/// <summary>
		///     The configuration path for the service information section
		/// </summary>
		private const string ConfigurationPath = "framework.services";

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the ServiceInformationSection class.
        /// </summary>
        public ServiceInformationSection() { }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     A static helper method that provides us with access to config file information
        /// </summary>
        /// <returns>
        ///     The <see cref="ServiceInformationSection" />.
        /// </returns>
        public static ServiceInformationSection GetSection()
		{
			// Returns null when the "framework.services" section is absent or is registered with a
			// different section type, so callers must check for null.
			return ConfigurationManager.GetSection(ConfigurationPath) as ServiceInformationSection;
		}

		#endregion

		#region Public Properties

		/// <summary>
		///     The list of all service definitions
		/// </summary>
		[ConfigurationProperty(ServicesPropertyName, IsDefaultCollection = false)]
		[ConfigurationCollection(typeof(ConfigElementCollection<ConfigServiceInformation>), AddItemName = AddItemName, ClearItemsName = ClearItemsName, RemoveItemName = RemoveItemName)]
		public ConfigElementCollection<ConfigServiceInformation> Services
		{
			get
			{
				// The cast matches the type named in the ConfigurationCollection attribute. The
				// add, clear and remove element names come from that attribute.
				return (ConfigElementCollection<ConfigServiceInformation>)base[ServicesPropertyName];
			}
		}

		/// <summary>
		///     Gets or sets the <strong>xmlns</strong> attribute of a section element.  Allows us to distinguish between multiple sections with the same element type
		/// </summary>
		[ConfigurationProperty(XmlNamespaceConfigurationPropertyName, IsRequired = false)]
		public string XmlNamespace
		{
			get
			{
				// Declared so that an xmlns attribute on the section element is accepted instead
				// of being rejected as unrecognized.
				return (string)base[XmlNamespaceConfigurationPropertyName];
			}
			set
			{
				base[XmlNamespaceConfigurationPropertyName] = value;
			}
		}

		#endregion
	}
}

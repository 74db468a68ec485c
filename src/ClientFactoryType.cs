namespace Framework.ServiceLocator {
    
    
    /// <summary>
    ///     Enumeration of known client factory kinds that are used to ventilate the service endpoint 
    /// </summary>
    /// <remarks>
    ///      Client side factories must be laid out in one of a number of formats in order to
    ///     ventilate the required client side service assemblies required to access remote methods
    /// </remarks>
    public enum ClientFactoryType {
        
        /// <summary>
        /// Generate a WCF Client Factory from a ServiceModel config section
        /// </summary>
        ServiceModelConfig,
        
        /// <summary>
        /// Generate a ClientFactory from a Framework.Configuration section
        /// </summary>
        FrameworkConfig,
        
        /// <summary>
        /// Generate a WCF Client Factory Dynamically
        /// </summary>
        Dynamic,
    }
}

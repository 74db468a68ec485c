/*
 * Raises MaxItemsInObjectGraph to int.MaxValue on every DataContractSerializerOperationBehavior
 * found on an endpoint's contract operations. The same change runs whether the behavior is applied
 * on the client side or the dispatch side, so either end lifts the object graph limit once the
 * endpoint is built.
 */
namespace Framework.ServiceLocator.Behaviors
{
    using System.Linq;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    public class ReaderQuotaExtension : IEndpointBehavior
    {
        public void Validate(ServiceEndpoint endpoint)
        {
            // do nothing
        }
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            // do nothing
        }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            ModifyDataContractSerializerBehavior(endpoint);
        }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            ModifyDataContractSerializerBehavior(endpoint);
        }
        /// <summary>
        /// Being public and static, it can also be called on any endpoint without adding this
        /// behavior; the behaviors found are changed in place on the endpoint's own contract
        /// description.
        /// </summary>
        public static void ModifyDataContractSerializerBehavior(ServiceEndpoint endpoint)
        {
            // Find returns null for an operation that lacks this behavior, and such an operation
            // is passed over.
            var dcsBehaviors = endpoint.Contract.Operations.Select(operation =>
                operation.Behaviors.Find<DataContractSerializerOperationBehavior>());
            foreach (DataContractSerializerOperationBehavior dcsBehavior in dcsBehaviors.Where(behavior => behavior != null))
            {
                dcsBehavior.MaxItemsInObjectGraph = int.MaxValue;
            }
        }
    }
}

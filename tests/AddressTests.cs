/*
 * Checks how ServiceInformation.GetUri joins each binding's scheme, the machine, the port and the
 * endpoint. It also checks that GetUri gives null when machine, endpoint or binding type is
 * missing, and how GetQueueName maps a net.msmq address to a local private queue path.
 */
using Framework.ServiceLocator.Models;
using Xunit;

namespace Framework.ServiceLocator.Tests
{
	public class AddressTests
	{
		[Theory]
		[InlineData(BindingType.BasicHttpBinding, 8080, "http://host:8080/svc")]
		[InlineData(BindingType.WebHttpBindingSecure, 0, "https://host/svc")]
		[InlineData(BindingType.SrmpNetMsmqBinding, 0, "net.msmq://host/svc")]
		[InlineData(BindingType.NetNamedPipeBinding, 0, "net.pipe://host/svc")]
		[InlineData(BindingType.NetTcpBinding, 8081, "net.tcp://host:8081/svc")]
		[InlineData(BindingType.MsmqIntegrationBinding, 0, "msmq.formatname://host/svc")]
		public void GetUriJoinsSchemeMachinePortAndEndpoint(BindingType bindingType, int port, string expected)
		{
			var service = new ServiceInformation { Machine = "host", Endpoint = "svc", Port = port, BindingType = bindingType };

			Assert.Equal(expected, service.GetUri());
		}

		[Fact]
		public void GetUriIsNullWithoutMachineEndpointOrProtocol()
		{
			Assert.Null(new ServiceInformation { Endpoint = "svc", BindingType = BindingType.NetTcpBinding }.GetUri());
			Assert.Null(new ServiceInformation { Machine = "host", BindingType = BindingType.NetTcpBinding }.GetUri());
			Assert.Null(new ServiceInformation { Machine = "host", Endpoint = "svc", BindingType = BindingType.None }.GetUri());
		}

		[Fact]
		public void GetQueueNameNamesTheLocalPrivateQueue()
		{
			Assert.Equal(@".\private$\orders", "net.msmq://localhost/private/orders".GetQueueName());
			// Without the private segment in the path there is no private queue to name, so the
			// result is null.
			Assert.Null("net.msmq://localhost/orders".GetQueueName());
		}
	}
}

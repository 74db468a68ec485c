/*
 * Calls the calculator services on localhost through each way of getting a channel. These are
 * ContractLocator by contract or configured key, a given channel or getChannel delegate, and
 * FrameworkConfigClientFactory with services added at run time. ServiceModelConfigClientFactory
 * reads the client endpoints and DynamicClientFactory builds from a ServiceInformation. Each test
 * needs the hosts Calculator.Open starts.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using Framework.ServiceLocator.Factories;
using Xunit;

// The library's caches and the test service are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Framework.ServiceLocator.Tests
{
	public class ChannelTests
	{
		public ChannelTests()
		{
			// xUnit builds a new instance for each test, so this runs before every test; Open
			// returns early once its flag is set, so the hosts start only once.
			Calculator.Open();
		}

		[Fact]
		public void ContractLocatorCallsTheConfiguredServiceByContractAndByKey()
		{
			Assert.Equal(5, ContractLocator.GetFromContract<ICalculator, int>(c => c.Add(2, 3)));
			var sum = 0;
			// The "tcp" key selects the configured NetTcp entry on port 8733.
			ContractLocator.RunContract<ICalculator>(c => sum = c.Add(3, 4), "tcp");
			Assert.Equal(7, sum);
		}

		[Fact]
		public void ContractLocatorUsesAGivenChannelOrGetChannelAndClosesIt()
		{
			var channel = DynamicClientFactory.GetChannel<ICalculator>(BindingType.BasicHttpBinding.ToBinding(), "http://localhost:8731/calc");
			Assert.Equal(3, channel.GetFromContract(c => c.Add(1, 2)));
			// The channel is expected to be closed once GetFromContract returns.
			Assert.Equal(CommunicationState.Closed, ((IClientChannel)channel).State);

			var called = false;
			// The delegate replaces channel creation; returning a plain Calculator runs Add in
			// process without any host.
			Assert.Equal(4, ContractLocator.GetFromContract<ICalculator, int>(c => c.Add(2, 2), getChannel: c => { called = true; return new Calculator(); }));
			Assert.True(called);
		}

		[Fact]
		public void FailingOperationCarriesUriAndBindingType()
		{
			// The "down" entry points at port 8739, where none of the test hosts listens, so the
			// call fails and the exception must carry the address and binding type in Data.
			var e = Assert.ThrowsAny<CommunicationException>(() => ContractLocator.GetFromContract<ICalculator, int>(c => c.Add(1, 2), "down"));

			Assert.Equal("http://localhost:8739/calc", e.Data["Uri"]);
			Assert.Equal(BindingType.BasicHttpBinding, e.Data["BindingType"]);

			// The same exception passing through an outer call keeps the service's error.
			e = Assert.ThrowsAny<CommunicationException>(() => ContractLocator.GetFromContract<ICalculator, int>(
				outer => ContractLocator.GetFromContract<ICalculator, int>(c => c.Add(1, 2), "down"), "down", c => new Calculator()));
			// The outer call runs in process through getChannel, and the Uri in Data still names
			// the inner service on 8739.
			Assert.Equal("http://localhost:8739/calc", e.Data["Uri"]);
		}

		[Fact]
		public void AddServiceRegistersAServiceOnceUnlessReplaced()
		{
			var added = Calculator.Service(BindingType.BasicHttpBinding, 8731);
			added.Key = "added";
			FrameworkConfigClientFactory.AddService(added);
			var unreachable = Calculator.Service(BindingType.BasicHttpBinding, 8739);
			unreachable.Key = "added";
			// With these arguments the earlier entry under "added" is kept, as the call below
			// still reaching the 8731 host shows.
			FrameworkConfigClientFactory.AddService(unreachable, false, false);

			Assert.Equal(9, FrameworkConfigClientFactory.GetChannel<ICalculator>("added").GetFromContract(c => c.Add(4, 5)));
			// An unknown key throws rather than returning null.
			Assert.Throws<ConfigurationErrorsException>(() => FrameworkConfigClientFactory.GetChannel<ICalculator>("nobody"));

			// A service added without replace after a lookup missed its key is found.
			var late = Calculator.Service(BindingType.BasicHttpBinding, 8731);
			late.Key = "nobody";
			FrameworkConfigClientFactory.AddService(late, false, false);
			Assert.Equal(2, FrameworkConfigClientFactory.GetChannel<ICalculator>("nobody").GetFromContract(c => c.Add(1, 1)));
		}

		[Fact]
		public void ServiceModelConfigFindsOneEndpointByNameOrContract()
		{
			Assert.Equal(6, ServiceModelConfigClientFactory.GetChannel<ICalculator>("calc").GetFromContract(c => c.Add(3, 3)));
			Assert.Equal(8, ServiceModelConfigClientFactory.GetChannel<ICalculator>().GetFromContract(c => c.Add(4, 4)));
			// IUnserved is named by two client endpoints, so a lookup by contract alone is
			// ambiguous and throws.
			Assert.Throws<ConfigurationErrorsException>(() => ServiceModelConfigClientFactory.GetChannel<IUnserved>());
			Assert.Throws<ConfigurationErrorsException>(() => ServiceModelConfigClientFactory.GetChannel<ICalculator>("missing"));
		}

		[Fact]
		public void DynamicChannelBuildsAndKeepsTheBinding()
		{
			var service = Calculator.Service(BindingType.BasicHttpBindingKeepAliveOff, 8732);

			Assert.Equal(10, DynamicClientFactory.GetChannel<ICalculator>(service).GetFromContract(c => c.Add(5, 5)));
			// Building the channel stores the binding it made on the ServiceInformation.
			Assert.NotNull(service.Binding);
		}

		[Fact]
		public void WebHttpChannelCallsTheService()
		{
			var service = Calculator.Service(BindingType.WebHttpBinding, 8734);

			// Open adds WebHttpBehavior to this host, and the Wrapped body style on Add lets both
			// arguments travel in one request body.
			Assert.Equal(11, DynamicClientFactory.GetChannel<ICalculator>(service).GetFromContract(c => c.Add(5, 6)));
		}
	}
}

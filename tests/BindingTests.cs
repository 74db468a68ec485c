/*
 * Checks the binding ToBinding builds for each BindingType. None gives null, the Secure variants
 * use transport security, and the keep-alive-off type gives a custom binding. The queue types give
 * MSMQ bindings that carry the retry, lifetime and error settings.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.MsmqIntegration;
using Xunit;

namespace Framework.ServiceLocator.Tests
{
	public class BindingTests
	{
		[Fact]
		public void EachBindingTypeGivesItsBinding()
		{
			Assert.Null(BindingType.None.ToBinding());
			Assert.Equal(BasicHttpSecurityMode.None, ((BasicHttpBinding)BindingType.BasicHttpBinding.ToBinding()).Security.Mode);
			Assert.Equal(BasicHttpSecurityMode.Transport, ((BasicHttpBinding)BindingType.BasicHttpBindingSecure.ToBinding()).Security.Mode);
			Assert.Equal(WebHttpSecurityMode.None, ((WebHttpBinding)BindingType.WebHttpBinding.ToBinding()).Security.Mode);
			Assert.Equal(WebHttpSecurityMode.Transport, ((WebHttpBinding)BindingType.WebHttpBindingSecure.ToBinding()).Security.Mode);
			Assert.IsType<NetTcpBinding>(BindingType.NetTcpBinding.ToBinding());
			Assert.IsType<NetNamedPipeBinding>(BindingType.NetNamedPipeBinding.ToBinding());
			// This type comes back as a CustomBinding, so the HTTP transport is found among its
			// elements; Single also requires exactly one such element.
			var keepAliveOff = (CustomBinding)BindingType.BasicHttpBindingKeepAliveOff.ToBinding();
			Assert.False(keepAliveOff.Elements.OfType<HttpTransportBindingElement>().Single().KeepAliveEnabled);
		}

		[Fact]
		public void QueueBindingsTakeTheirSettings()
		{
			var transactional = (NetMsmqBinding)BindingType.TransactionalNetMsmqBinding.ToBinding();
			var nonTransactional = (NetMsmqBinding)BindingType.NonTransactionalNetMsmqBinding.ToBinding();
			var srmp = (NetMsmqBinding)BindingType.SrmpNetMsmqBinding.ToBinding();
			var integration = (MsmqIntegrationBinding)BindingType.MsmqIntegrationBinding.ToBinding();

			Assert.True(transactional.ExactlyOnce);
			Assert.False(nonTransactional.ExactlyOnce);
			Assert.False(srmp.ExactlyOnce);
			Assert.Equal(QueueTransferProtocol.Srmp, srmp.QueueTransferProtocol);
			Assert.Equal(QueueTransferProtocol.Native, transactional.QueueTransferProtocol);
			// MsmqBindingBase is the common base of NetMsmqBinding and MsmqIntegrationBinding, so
			// all four queue bindings go through the same checks.
			foreach (var binding in new MsmqBindingBase[] { transactional, nonTransactional, srmp, integration })
			{
				// MsmqRetryCount is set in App.config; the others fall back.
				Assert.Equal(7, binding.MaxRetryCycles);
				Assert.Equal(TimeSpan.FromMinutes(20), binding.RetryCycleDelay);
				// One day is the same value as the IntervalMsmqDeadLetter fallback in
				// ConfiguredSettings.
				Assert.Equal(TimeSpan.FromDays(1), binding.TimeToLive);
				// Together with zero receive retries, this requires a failed receive to fault the
				// listener rather than retry the message at once.
				Assert.Equal(ReceiveErrorHandling.Fault, binding.ReceiveErrorHandling);
				Assert.Equal(0, binding.ReceiveRetryCount);
			}
		}
	}
}

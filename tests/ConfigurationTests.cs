/*
 * Reads the ServiceInformation section back and checks its three entries, in file order, for
 * contract, machine, key, port and binding.
 */
using System.Linq;
using Framework.ServiceLocator.Configuration;
using Xunit;

namespace Framework.ServiceLocator.Tests
{
	public class ConfigurationTests
	{
		[Fact]
		public void SectionReadsServicesBack()
		{
			var services = ServiceInformationSection.GetSection().Services;
			// The collection is indexed by position, so a range over Count turns it into a list
			// for the checks.
			var read = Enumerable.Range(0, services.Count).Select(i => services[i]).ToList();

			Assert.Equal(3, read.Count);
			Assert.All(read, s => Assert.Equal(typeof(ICalculator).FullName, s.Contract));
			Assert.All(read, s => Assert.Equal("localhost", s.Machine));
			Assert.Equal(new[] { "", "tcp", "down" }, read.Select(s => s.Key));
			Assert.Equal(new[] { 8731, 8733, 8739 }, read.Select(s => s.Port));
			Assert.Equal(new[] { BindingType.BasicHttpBinding, BindingType.NetTcpBinding, BindingType.BasicHttpBinding }, read.Select(s => s.BindingType).ToArray());
		}
	}
}

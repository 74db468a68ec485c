/*
 * Parses two integers from the command line, or prints usage and returns 1. Hosts Calculator at
 * the address and binding of the first entry in the ServiceInformation section. Calls Add through
 * ContractLocator, which picks its channel from that configuration, then prints the sum.
 */
using System;
using System.ServiceModel;
using Framework.ServiceLocator.Configuration;

namespace Framework.ServiceLocator.Example
{
	[ServiceContract]
	public interface ICalculator
	{
		[OperationContract]
		int Add(int a, int b);
	}

	public class Calculator : ICalculator
	{
		public int Add(int a, int b)
		{
			return a + b;
		}
	}

	/// <summary>
	///     Adds two numbers through the service that App.config names, after opening that service on localhost
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int a, b;
			// The length check runs first, so args[0] and args[1] are read only when both exist;
			// "5 x" fails at the second parse.
			if (args.Length != 2 || !int.TryParse(args[0], out a) || !int.TryParse(args[1], out b))
			{
				Console.Error.WriteLine("usage: Framework.ServiceLocator.Example.exe <number> <number>");
				return 1;
			}

			var service = ServiceInformationSection.GetSection().Services[0];
			var host = new ServiceHost(typeof(Calculator));
			host.AddServiceEndpoint(typeof(ICalculator), service.BindingType.ToBinding(), service.GetUri());
			// The host must be open before the call below so the configured address has a
			// listener, and it is closed only after the result is printed.
			host.Open();
			Console.WriteLine(ContractLocator.GetFromContract<ICalculator, int>(calculator => calculator.Add(a, b)));
			host.Close();
			return 0;
		}
	}
}

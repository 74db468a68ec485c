using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using Framework.ServiceLocator.Models;

namespace Framework.ServiceLocator.Tests
{
	[ServiceContract]
	public interface ICalculator
	{
		[OperationContract]
		[WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped)]
		int Add(int a, int b);
	}

	/// <summary>A contract that the client section names twice and no service serves</summary>
	[ServiceContract]
	public interface IUnserved
	{
		[OperationContract]
		void Nothing();
	}

	public class Calculator : ICalculator
	{
		public int Add(int a, int b)
		{
			return a + b;
		}

		private static bool opened;

		/// <summary>
		///     Opens, once for the test run, a service host on localhost for each of <see cref="Services" />
		/// </summary>
		public static void Open()
		{
			lock (Services)
			{
				if (opened)
				{
					return;
				}
				foreach (var service in Services)
				{
					// The base address serves the help page that AddService's validation probes.
					var host = new ServiceHost(typeof(Calculator), new Uri(service.GetUri()));
					var endpoint = host.AddServiceEndpoint(typeof(ICalculator), service.BindingType.ToBinding(), service.GetUri());
					if (service.BindingType == BindingType.WebHttpBinding)
					{
						endpoint.Behaviors.Add(new WebHttpBehavior());
					}
					host.Open();
				}
				opened = true;
			}
		}

		public static ServiceInformation Service(BindingType bindingType, int port)
		{
			return new ServiceInformation { Contract = typeof(ICalculator).FullName, Machine = "localhost", Port = port, Endpoint = "calc", BindingType = bindingType };
		}

		public static readonly ServiceInformation[] Services =
		{
			Service(BindingType.BasicHttpBinding, 8731),
			Service(BindingType.BasicHttpBindingKeepAliveOff, 8732),
			Service(BindingType.NetTcpBinding, 8733),
			Service(BindingType.WebHttpBinding, 8734),
		};
	}
}

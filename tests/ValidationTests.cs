/*
 * Tests ServiceInformation.Validate against a local HttpListener that answers one path with a
 * chosen status and 404 elsewhere. Other cases use private MSMQ queues the test creates. The
 * checks cover which path each HTTP binding probes, the 501 reply SRMP expects from /msmq, and
 * local queues that must exist with a matching transactional flag.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Messaging;
using System.Net;
using Framework.ServiceLocator.Models;
using Xunit;

namespace Framework.ServiceLocator.Tests
{
	public class ValidationTests
	{
		/// <summary>
		///     Answers <paramref name="status" /> on <paramref name="path" /> and 404 elsewhere, and
		///     records the paths it was asked for
		/// </summary>
		private static HttpListener Serve(int port, string path, HttpStatusCode status, List<string> asked)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			// The callback is declared first so the lambda can refer to itself to wait for the
			// next request.
			AsyncCallback answer = null;
			answer = result =>
			{
				HttpListenerContext context;
				try
				{
					// Once the listener is stopped at the end of the using block, this throws and
					// the loop ends quietly.
					context = listener.EndGetContext(result);
				}
				catch (Exception)
				{
					return;
				}
				// Waiting for the next request starts before this one is answered, so later probes
				// are not missed.
				listener.BeginGetContext(answer, null);
				// Callbacks run on pool threads, so the shared list is locked.
				lock (asked)
				{
					asked.Add(context.Request.Url.AbsolutePath);
				}
				context.Response.StatusCode = (int)(context.Request.Url.AbsolutePath == path ? status : HttpStatusCode.NotFound);
				context.Response.Close();
			};
			listener.BeginGetContext(answer, null);
			return listener;
		}

		private static ServiceInformation Service(BindingType bindingType, string endpoint, int port = 8741, string machine = "localhost")
		{
			return new ServiceInformation { Machine = machine, Port = port, Endpoint = endpoint, BindingType = bindingType };
		}

		[Fact]
		public void HttpProbesTheAddressAndWebBindingsTheirHelpPage()
		{
			var asked = new List<string>();
			using (Serve(8741, "/svc/help", HttpStatusCode.OK, asked))
			{
				Service(BindingType.WebHttpBinding, "svc").Validate();
				Service(BindingType.BasicHttpBinding, "svc/help").Validate();
				Assert.Throws<ConfigurationErrorsException>(() => Service(BindingType.BasicHttpBindingKeepAliveOff, "svc").Validate());
			}
			// The order shows WebHttp probing its help page and BasicHttp probing its address as
			// given. Keep-alive-off asks for /svc, gets 404 and so fails.
			Assert.Equal(new[] { "/svc/help", "/svc/help", "/svc" }, asked);
			// Nothing listens on 8749, so validation fails.
			Assert.Throws<ConfigurationErrorsException>(() => Service(BindingType.BasicHttpBinding, "svc", 8749).Validate());
		}

		[Fact]
		public void SrmpExpectsNotImplementedFromMsmqPath()
		{
			// With port 0 the SRMP check goes to the default HTTP port 80, and it passes only when
			// /msmq answers 501.
			var srmp = Service(BindingType.SrmpNetMsmqBinding, "private/orders", 0);
			using (Serve(80, "/msmq", HttpStatusCode.NotImplemented, new List<string>()))
			{
				srmp.Validate();
			}
			// Here /msmq answers 404, so validation fails.
			using (Serve(80, "/other", HttpStatusCode.NotImplemented, new List<string>()))
			{
				Assert.Throws<ConfigurationErrorsException>(() => srmp.Validate());
			}
		}

		[Fact]
		public void LocalQueueMustExistWithTheExpectedTransactionalFlag()
		{
			MessageQueue.Create(@".\private$\transactional", true);
			MessageQueue.Create(@".\private$\plain", false);

			Service(BindingType.TransactionalNetMsmqBinding, "private/transactional").Validate();
			Service(BindingType.NonTransactionalNetMsmqBinding, "private/plain").Validate();
			Assert.Throws<ConfigurationErrorsException>(() => Service(BindingType.TransactionalNetMsmqBinding, "private/plain").Validate());
			Assert.Throws<ConfigurationErrorsException>(() => Service(BindingType.TransactionalNetMsmqBinding, "private/missing").Validate());
			// Without a private segment the queue path cannot be named, and Validate throws
			// FormatException.
			Assert.Throws<FormatException>(() => Service(BindingType.TransactionalNetMsmqBinding, "orders").Validate());
			// The queue is absent, yet validation passes for a queue on another machine.
			Service(BindingType.TransactionalNetMsmqBinding, "private/missing", 0, "otherhost").Validate();
		}
	}
}

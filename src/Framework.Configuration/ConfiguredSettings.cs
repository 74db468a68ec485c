using System;
using System.Configuration;
using Framework.ServiceLocator;

namespace Framework.Configuration
{
	/// <summary>
	///     Settings read from the appSettings entry of the same name, with a fallback where the
	///     entry is absent
	/// </summary>
	public static class ConfiguredSettings
	{
		/// <summary>
		///     Gets the number of MSMQ retry cycles; falls back to MSMQSettings.MaxRetryCycles
		/// </summary>
		public static int MsmqRetryCount
		{
			get { return Read("MsmqRetryCount", int.Parse, MSMQSettings.Default.MaxRetryCycles); }
		}

		/// <summary>
		///     Gets the delay between MSMQ retry cycles; falls back to MSMQSettings.RetryCycleDelay
		/// </summary>
		public static TimeSpan IntervalMsmqRetry
		{
			get { return Read("IntervalMsmqRetry", TimeSpan.Parse, MSMQSettings.Default.RetryCycleDelay); }
		}

		/// <summary>
		///     Gets the time-to-live of an MSMQ message; falls back to one day
		/// </summary>
		public static TimeSpan IntervalMsmqDeadLetter
		{
			get { return Read("IntervalMsmqDeadLetter", TimeSpan.Parse, TimeSpan.FromDays(1)); }
		}

		private static T Read<T>(string name, Func<string, T> parse, T fallback)
		{
			var value = ConfigurationManager.AppSettings[name];
			return string.IsNullOrEmpty(value) ? fallback : parse(value);
		}
	}
}

using System.Configuration;

namespace Framework.Configuration
{
	/// <summary>
	///     A configuration collection of <typeparamref name="T" /> elements, each keyed by its
	///     <see cref="IConfigElement.Key" />
	/// </summary>
	public class ConfigElementCollection<T> : ConfigurationElementCollection
		where T : ConfigurationElement, IConfigElement, new()
	{
		/// <summary>
		///     Gets the element at the given position
		/// </summary>
		public T this[int index]
		{
			get { return (T)BaseGet(index); }
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new T();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((T)element).Key;
		}
	}
}

namespace Framework.Configuration
{
	/// <summary>
	///     A configuration element that names the key it is stored under in a
	///     <see cref="ConfigElementCollection{T}" />
	/// </summary>
	public interface IConfigElement
	{
		/// <summary>
		///     Gets the key of the element
		/// </summary>
		string Key { get; }
	}
}

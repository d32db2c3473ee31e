namespace UtilsLite
{
	/// <summary>
	/// An object that can check its own consistency; <see cref="Validate"/> throws when it is not valid.
	/// </summary>
	public interface IValidatable
	{
		void Validate();
	}
}

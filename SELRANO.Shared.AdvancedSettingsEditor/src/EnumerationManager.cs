namespace SELRANO.Shared.EnumerationManager
{
	/// <summary>
	/// Placeholder: CRegistryKeyItem and CRegistryManager name this namespace in a using directive
	/// but call nothing from it.
	/// </summary>
	static class CNamespacePlaceholder
	{
	}
}

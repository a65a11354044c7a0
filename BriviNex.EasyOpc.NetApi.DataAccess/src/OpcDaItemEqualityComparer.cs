using System.Collections.Generic;
using System.Security;

using JetBrains.Annotations;

using Opc;


namespace BriviNex.EasyOpc.NetApi.DataAccess
{
	/// <summary>
	/// Compares OPC item identifiers by item path and item name (<see cref="OpcNetApiHelper.AreSameByPathName(ItemIdentifier, ItemIdentifier)"/>),
	/// so that requests for the same item fall together.
	/// </summary>
	[SecuritySafeCritical]
	internal class OpcDaItemEqualityComparer : IEqualityComparer<ItemIdentifier>
	{
		/// <summary>
		/// Determines whether both identifiers name the same item.
		/// </summary>
		public bool Equals([CanBeNull] ItemIdentifier x, [CanBeNull] ItemIdentifier y)
		{
			return OpcNetApiHelper.AreSameByPathName(x, y);
		}

		/// <summary>
		/// Returns a hash code of the item path and item name.
		/// </summary>
		public int GetHashCode([CanBeNull] ItemIdentifier obj)
		{
			// A null identifier is the same as one with an empty path and name, so both hash alike.
			string itemPath = (obj == null) ? null : obj.ItemPath;
			string itemName = (obj == null) ? null : obj.ItemName;
			unchecked
			{
				return ((itemPath ?? "").GetHashCode() * 397) ^ (itemName ?? "").GetHashCode();
			}
		}
	}
}

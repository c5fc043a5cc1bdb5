using UnityEngine;

namespace Plugin
{
	/// <summary>
	/// The component that every adapter requires; holds the id of each ad network.
	/// </summary>
	public class Advertising : MonoBehaviour
	{
		public const int HEYZAP = 1;
		public const int OFFERWALL = 2;
		public const int POLLFISH = 3;
		public const int STARTAPP = 4;
		public const int SUPERSONIC = 5;
	}
}

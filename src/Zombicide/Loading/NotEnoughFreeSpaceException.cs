/*
 * Exception for data that does not fit in free device space, carrying both byte counts and a
 * message built with FormatSpaceSize.
 */
using System;

namespace Selrolor.Zombicide.Loading {
	public class NotEnoughFreeSpaceException : Exception {

		public NotEnoughFreeSpaceException(ulong requredSpace, ulong availableSpace) : base($"Not enough free space. Required {FormatSpaceSize(requredSpace)} but only {FormatSpaceSize(availableSpace)} is available") {
			RequredSpace = requredSpace;
			AvailableSpace = availableSpace;
		}



		#region Properties

		public ulong AvailableSpace { get; private set; }

		public ulong RequredSpace { get; private set; }

		#endregion



		#region Methods

		/// <summary>
		/// Integer division with steps of 1024 rounds down to the largest unit that reaches 1; for
		/// example 1572864 bytes gives "1MB" and 1023 gives "1023B".
		/// </summary>
		public static string FormatSpaceSize(ulong size) {

			if (size / 1024 < 1) {

				return size + "B";

			} else if (size / 1048576 < 1) {

				return (size / 1024) + "KB";

			} else if (size / 1073741824 < 1) {

				return (size / 1048576) + "MB";

			}

			return (size / 1073741824) + "GB";

		}

		#endregion

	}
}

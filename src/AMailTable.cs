/*
 * Pairs an account string with an SMailTable value and an integer icon.
 */
using SQLite;

namespace Shared.Sydero
{
		public class AMailTable
		{
				public string Account { get; set; }

				public SMailTable Mail { get; set; }

				public int Icon { get; set; }

		}
}

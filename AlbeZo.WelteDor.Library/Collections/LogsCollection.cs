using System.Collections.Generic;
using AlbeZo.WelteDor.Library.Objects;

namespace AlbeZo.WelteDor.Library.Collections
{
	public class LogsCollection : List<Log>
	{
		/// <summary>
		/// Sums only entries that have a Time and a Minutes or Hours type; others count as zero. Two
		/// hours plus 15 minutes gives 135. An empty list gives 0.
		/// </summary>
		public int GetTotalPlayMinutes()
		{
			int Minutes = 0;

			for (int LogIndex = 0; LogIndex < this.Count; LogIndex++)
			{
				if (this[LogIndex].TimeType == Enumerations.TimeType.Minutes && this[LogIndex].Time.HasValue)
					Minutes += this[LogIndex].Time.Value;
				else if (this[LogIndex].TimeType == Enumerations.TimeType.Hours && this[LogIndex].Time.HasValue)
					Minutes += this[LogIndex].Time.Value * 60;
			}

			return Minutes;
		}
	}
}

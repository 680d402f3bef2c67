/*
 * Keeps a minimum gap in seconds between ad showings for each ad category. SetInterval registers a
 * category or updates its gap. ResetTimer records when the category was last shown, and Enable
 * compares the current time against that record. ResetTimer and Enable do nothing useful for a
 * category until SetInterval has registered it.
 */
using System.Collections.Generic;
using Belravio;

public class AdIntervalTimer {
	private readonly Dictionary<AdCategory, IntervalElement> intervalElements = new Dictionary<AdCategory, IntervalElement> ();

	class IntervalElement {
		public long IntervalSec;
		public long LastUpdateTimeSec;

		public bool Enable(long currentTimeSec) {
			// A zero timestamp means ResetTimer has never run, so the first check passes whatever
			// the interval is.
			if (this.LastUpdateTimeSec == 0) {
				return true;
			}
			var delta = currentTimeSec - this.LastUpdateTimeSec;
			// With an interval of 30 and a last update of 100, a current time of 129 gives a delta
			// of 29 and false, while 130 gives true.
			return delta >= this.IntervalSec;
		}
	}

	// category 毎に interval を登録
	public void SetInterval(AdCategory adCategory, long valueSec) {
		if (!HasElement (adCategory)) {
			this.intervalElements [adCategory] = new IntervalElement {
				IntervalSec = valueSec,
				LastUpdateTimeSec = 0
			};
		} else {
			this.intervalElements [adCategory].IntervalSec = valueSec;
		}
	}

	// category 毎に カウンタをリセット
	public void ResetTimer(AdCategory adCategory, float currentTimeSec) {
		if (!HasElement (adCategory)) {
			return;
		}
		var elem = this.intervalElements [adCategory];
		// The float time is truncated toward zero, so 12.9 is stored as 12.
		elem.LastUpdateTimeSec = (long)currentTimeSec;
	}

	public bool Enable(AdCategory adCategory, float currentTimeSec) {
		// 未登録のカテゴリは敗者
		if (!HasElement (adCategory)) {
			return false;
		}
		// 表示スキップ判定
		var elem = this.intervalElements [adCategory];
		return elem.Enable ((long)currentTimeSec);
	}

	private bool HasElement(AdCategory category) {
		return intervalElements.ContainsKey (category);
	}
}

/*
 * One line's saved state: station levels, transport-station coins and process-station levels by
 * id.
 */
using System.Collections.Generic;

namespace Runtime.Modules
{
	public class LineData
    {
		public int lineId;
		public int materialLv;//原料站一级
		public int boxStationLv;
		public int transStationLv;
		public Dictionary<int, int> processStation = new Dictionary<int, int>();//加工站的等级 0未解锁 -1未开放
		public int transStationMoney;
    }
}

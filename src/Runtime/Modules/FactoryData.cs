/*
 * Holds one factory's production lines, keyed by line id.
 */
using System.Collections.Generic;

namespace Runtime.Modules
{
    public class FactoryData
    {
        public Dictionary<int, LineData> data = new Dictionary<int, LineData>();
    }
}

/*
 * Reads static layout and tuning values from configuration tables for factories, lines, stations
 * and upgrade costs, using the id converted to a string as the row key. Cells holding several ids
 * separated by semicolons are split and parsed into lists; single cells are returned as read. The
 * class holds no state of its own, and the station level it needs comes from FactoryModel.
 */
using System.Collections.Generic;
using Runtime.Objects;

namespace Runtime.Modules
{
    public class FactoryInterface: Singleton<FactoryInterface>
    {
        public List<int> GetFactoryLines(int factoryId)
        {
            // A cell such as "1;2;3" gives [1, 2, 3]. int.Parse throws on an empty or non-numeric
            // part, which includes the empty part left by a trailing semicolon.
            var arr = FactoryTable.Instance.GetTbStr(factoryId.ToString(), "lines").Split(';');
            List<int> ids = new List<int>();
            foreach (var a in arr)
            {
                ids.Add(int.Parse(a));
            }
            return ids;
        }

        public List<int> GetProcessStationPreStation(int processId)
        {
            var arr = ProcessStationTable.Instance.GetTbStr(processId.ToString(), "preStartion").Split(';');
            List<int> ids = new List<int>();
            foreach (var a in arr)
            {
                ids.Add(int.Parse(a));
            }
            return ids;
        }

        public int GetBoxStationId(int lineId)
        {
            return LineTable.Instance.GetTbInt(lineId.ToString(), "BoxStation");
        }

        public int GetTransStationId(int lineId)
        {
            return LineTable.Instance.GetTbInt(lineId.ToString(), "TransStation");
        }

        public int GetMaterialStationId(int lineId)
        {
            return LineTable.Instance.GetTbInt(lineId.ToString(), "MaterialStation");
        }

        public int GetMaterialProductId(int materialId)
        {
            // 查表
            return MaterialStationTable.Instance.GetTbInt(materialId.ToString(), "productId");
        }

        public int GetMaterialProductPrice(int materialId)
        {
            return MaterialStationTable.Instance.GetTbInt(materialId.ToString(), "price");
        }

        /// <summary>
        /// The row is the station's current level for this factory and line, so upgrading the
        /// station changes the value returned, while materialId plays no part.
        /// </summary>
        public float GetMaterialStationSpeed(int factoryId, int lineId, int materialId)
        {
            // materialId其实在表中没用到
            var lv = FactoryModel.Instance.GetMaterialStationLv(factoryId, lineId);
            // The table holds seconds per product, as the line classes read it.
            return MaterialStationLvTable.Instance.GetTbInt(lv.ToString(), "speed");
        }

        /// <summary>
        /// 计算加工台升级花费
        /// </summary>
        /// <param name="processId">加工台ID ， 当前工厂默认为1</param>
        /// <param name="lv">当前加工台等级</param>
        /// <returns></returns>
        public int CalProcessStationUpgradeCost(int processId, int lv)
        {
            // The base cost comes from the level row and the multiplier from the station row, and
            // GlobalConfig combines the two into the final cost.
            int costBase = ProcessingStationLvTable.Instance.GetTbInt(lv.ToString(),"cost");
            float multi = ProcessStationTable.Instance.GetTbFloat(processId.ToString(),"lvUpCostMultiPara");
            return GlobalConfig.CalProcessStationLvUpCost(costBase, multi);
        }
    }
}

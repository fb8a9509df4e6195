/*
 * Persisted model of factories and their production lines, stored under the data name Factory.
 * Each factory maps line ids to LineData, which holds station levels, coins waiting at the
 * transport station and a map of process-station levels. Line ids and process station ids come
 * from semicolon-separated lists in FactoryTable and LineTable. Each method that changes data
 * edits LineData in place and then calls Save, and some also send a MsgCenter message. Most
 * accessors go through GetLineData, which returns null for an unknown factory or line, so callers
 * that dereference it need the line to exist.
 */
using System;
using System.Collections.Generic;
using Project.Framework;

namespace Runtime.Modules
{
    public class FactoryModel : BaseModel<FactoryModel, FactoryModelData>
    {
        public FactoryModel()
        {
            dataName = "Factory";
        }

        //增加工厂
        public void AddFactory(int factoryId)
        {
            // Only the first line listed for the factory in FactoryTable is created, with its
            // material, box and transport stations at level 1 and no stored coins.
            LineData lineData = new LineData();

            int lineId = GetLines(factoryId)[0];
            lineData.lineId = lineId;
            lineData.materialLv = 1;
            lineData.boxStationLv = 1;
            lineData.transStationLv = 1;
            lineData.transStationMoney = 0;

            List<int> processStations = GetProcessStations(lineId);
            // The first process station starts unlocked at level 1 and the second at 0, locked but
            // unlockable; LineTable must list at least two ids or the indexing throws.
            lineData.processStation.Add(processStations[0], 1);
            lineData.processStation.Add(processStations[1], 0);

            FactoryData factoryData = new FactoryData();
            factoryData.data.Add(lineId, lineData);
            // Dictionary.Add throws on a factory id that is already present, so HaveFactory should
            // be checked first.
            data.FactoryData.Add(factoryId, factoryData);

            Save();
        }

        public bool HaveFactory(int factoryId)
        {
            return data.FactoryData.ContainsKey(factoryId);
        }


        /// <summary>
        /// Returns null instead of throwing when the factory or the line is missing; the level
        /// getters and upgrades below dereference the result directly and so throw in that case.
        /// </summary>
        public LineData GetLineData(int factoryId, int lineId)
        {
            if (data.FactoryData.ContainsKey(factoryId) && data.FactoryData[factoryId].data.ContainsKey(lineId))
            {
                return data.FactoryData[factoryId].data[lineId];
            }

            return null;
        }


        public void test()
        {
            data.star++;
            Save();
        }



        
        public int GetMaterialStationLv(int factoryId, int lineId)
        {
            return GetLineData(factoryId, lineId).materialLv;   
        }
        
        public int GetBoxStationLv(int factoryId, int lineId)
        {
            return GetLineData(factoryId, lineId).boxStationLv;
        }

        public int GetTransStationLv(int factoryId, int lineId)
        {
            return GetLineData(factoryId, lineId).transStationLv;
        }
        
        

        public int GetTransStationAsset(int factoryId, int LineId)
        {
            return 44;
        }
        
        
        //升级原料站
        public void LvUpMaterialStation(int factoryId, int lineId)
        {
           
            // No level cap is applied here, and unlike the box and transport upgrades no message
            // is sent; UpgradeMaterialStationCmd charges the cost it read before this increment.
            GetLineData(factoryId, lineId).materialLv++;
            Save();

        }
        
        //升级打包站
        public void LvUpBoxStation(int factoryId, int lineId)
        {
            GetLineData(factoryId, lineId).boxStationLv++;
            MsgCenter.Instance.Send(MsgType.TriggerBoxLvUp);
            
            Save();
        }
        
        //升级装车点
        public void LvUpTransStation(int factoryId, int lineId)
        {
            GetLineData(factoryId, lineId).transStationLv++;
            MsgCenter.Instance.Send(MsgType.TriggerTransLvUp);
            
            Save();
        }

        public void StoreToTransStation(int factoryId, int lineId, int money)
        {
            GetLineData(factoryId, lineId).transStationMoney += money;
            Save();
        }

        public int GetTransStationMoney(int factoryId, int lineId)
        {
            var lineData = GetLineData(factoryId, lineId);
            // Unlike the other getters, a missing line yields 0 rather than an exception.
            if (lineData == null)
            {
                return 0;
            }

            return lineData.transStationMoney;
        }

        public void TransFromTransStation(int factoryId, int lineId, int money)
        {
            // The amount is subtracted as given, with no check against the stored amount.
            GetLineData(factoryId, lineId).transStationMoney -= money;
            Save();
        }
        
        //获取加工站等级
        public int GetProcessStationLv(int factoryId, int lineId, int processStationId)
        {
            // Returns -1 for an id missing from the line's map, 0 for a locked station and the
            // level otherwise; UnlockProcessCmd treats anything above 0 as already unlocked.
            var process = GetLineData(factoryId, lineId).processStation;
            if (process.ContainsKey(processStationId))
            {
                return process[processStationId];
            }

            return -1;
        }

        //获取加工站最高等级

        public int GetProcessStationMaxLv(int factoryId, int lineId)
        {
            var process = GetLineData(factoryId, lineId).processStation;
            // Because the maximum starts at 0, a line whose stations are all locked, or that has
            // none, reports 0.
            int maxLv = 0;
            foreach (var pair in process)
            {
                maxLv = Math.Max(maxLv, pair.Value);
            }

            return maxLv;
        }
        
        
        //找到未解锁的加工站
        public int GetLockProcessStation(int factoryId, int lineId)
        {
            // Returns the first level-0 station in the dictionary's enumeration order, or 0 when
            // none is locked.
            var process = GetLineData(factoryId, lineId).processStation;
            foreach (var pair in process)
            {
                if (pair.Value == 0)
                {
                    return pair.Key;
                }
            }

            return 0;
        }

        //解锁一侧加工站
        public void UnlockProcessStation(int factoryId, int lineId, int processId)
        {
            var process = GetLineData(factoryId, lineId).processStation;
            int nowLv = 0;

            // A station id absent from the map counts as level 0 and can be unlocked; one that is
            // already unlocked returns with no change.
            if (process.ContainsKey(processId))
            {
                nowLv = process[processId];
            }

            if (nowLv != 0)
            {
                return;
            }

            // The id after processId in the LineTable list is then set to 0, which makes it the
            // next one that can be unlocked. For example, with the list 3;5;7, unlocking 5 adds 7
            // at 0, while unlocking 7, the last, adds nothing.
            process[processId] = 1;

            var processStations = GetProcessStations(lineId);

            int index = processStations.IndexOf(processId);

            if (index < processStations.Count - 1)
            {
                int nextProcessId = processStations[index + 1];
                process[nextProcessId] = 0;
            }
            
            Save();
        }


        //升级加工站
        public void LvUpProcessStation(int factoryId, int lineId, int processId)
        {
            var process = GetLineData(factoryId, lineId).processStation;
            int nowLv = 0;

            if (process.ContainsKey(processId))
            {
                nowLv = process[processId];
            }

            // Only stations at a nonzero level are raised by one; locked or absent ones return
            // without a message or a save.
            if (nowLv == 0)
            {
                return;
            }

            process[processId] += 1;
            MsgCenter.Instance.Send(MsgType.TriggerProcessLvUp);
            Save();
        }

        //获取特定工厂的生产线
        public List<int> GetLines(int factoryId)
        {
            // Parses the lines column as semicolon-separated integers, e.g. "101;102" gives [101,
            // 102]; int.Parse throws on any empty or non-numeric piece.
            string lineStr = Singleton<FactoryTable>.Instance.GetTbStr(factoryId.ToString(), "lines");

            string[] str = lineStr.Split(';');
            List<int> line = new List<int>();
            for (int i = 0; i < str.Length; i++)
            {
                line.Add(int.Parse(str[i]));
            }

            return line;
        }

        //获取初始加工站
        public List<int> GetProcessStations(int lineId)
        {
            // Parsed the same way; the order of this list decides which station
            // UnlockProcessStation opens next.
            string processStationStr =
                Singleton<LineTable>.Instance.GetTbStr(lineId.ToString(), "ProcessStation");

            string[] str = processStationStr.Split(';');
            List<int> processStation = new List<int>();
            for (int i = 0; i < str.Length; i++)
            {
                processStation.Add(int.Parse(str[i]));
            }

            return processStation;
        }
        
        public void  AddProcessStation(int factoryId, int lineId, int processId)
        {
            
        }
        
        public void ExtendProcessStation(int factoryId, int lineId, int processId)
        {
            
        }

        /// <summary>
        /// Sums every level in all factories and lines, e.g. material 2, box 1, transport 3 and
        /// process stations 1 and 0 give 7.
        /// </summary>
        public int GetAllLv()
        {
            int lv = 0;
            foreach (var factoryPair in data.FactoryData)
            {
                foreach (var linePair in factoryPair.Value.data)
                {
                    LineData lineData = linePair.Value;
                    lv += lineData.materialLv;
                    lv += lineData.boxStationLv;
                    lv += lineData.transStationLv;
                    foreach (var processPair in lineData.processStation)
                    {
                        lv += processPair.Value;
                    }
                }
            }

            return lv;
        }

        /// <summary>
        /// Gives the smallest nonzero upgrade cost among the line's stations at their current
        /// levels, reading the material, processing, pack and transport level tables. Locked
        /// process stations are skipped and a table cost of 0 is ignored, so 0 comes back only when
        /// every cost read is 0.
        /// </summary>
        public int GetMinStationUpgradeCost(int factoryId, int lineId)
        {
            int cost = 0;
            int materialStationLv = GetMaterialStationLv(factoryId, lineId);
            int materialStationCost = Singleton<MaterialStationLvTable>.Instance.GetTbInt(materialStationLv.ToString(), "cost");
            if (materialStationCost != 0)
            {
                cost = materialStationCost;
            }

            foreach (var processStationPair in GetLineData(factoryId, lineId).processStation)
            {
                int processStationLv = processStationPair.Value;
                if (processStationLv == 0)
                {
                    continue;
                }

                int processStationCost =
                    Singleton<ProcessingStationLvTable>.Instance.GetTbInt(processStationLv.ToString(), "cost");
                // Example: material cost 100 and process costs 80 and 0 give min(100, 80) = 80,
                // and the 0 is skipped.
                if (cost == 0)
                {
                    cost = processStationCost;
                }
                else if (processStationCost != 0)
                {
                    cost = UnityEngine.Mathf.Min(cost, processStationCost);
                }
            }
            
            int boxStationLv = GetBoxStationLv(factoryId, lineId);
            int boxStationCost = Singleton<PackStationLvTable>.Instance.GetTbInt(boxStationLv.ToString(), "cost");
            if (cost == 0)
            {
                cost = boxStationCost;
            }
            else if (boxStationCost != 0)
            {
                cost = UnityEngine.Mathf.Min(cost, boxStationCost);
            }
            
            int transStationLv = GetTransStationLv(factoryId, lineId);
            // The transport table's cost column is lvUpCost rather than cost.
            int transStationCost = Singleton<TransStationLvTable>.Instance.GetTbInt(transStationLv.ToString(), "lvUpCost");
            if (cost == 0)
            {
                cost = transStationCost;
            }
            else if (transStationCost != 0)
            {
                cost = UnityEngine.Mathf.Min(cost, transStationCost);
            }

            return cost;
        }
    }

    public class 加工点
    {
    }

    public class 产出点
    {
    }

    public class 打包点
    {
    }

    public class 装车点
    {
    }

    public class Line
    {
        public 打包点 打包;
        public 产出点 产出;
        public 装车点 装车;

        private List<加工点> 加工点List;
    }
}

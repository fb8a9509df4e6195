/*
 * Turns station levels from FactoryModel into per-line speeds and Spine skin names. Each speed
 * looks up a level table row keyed by the level as a string, then applies the matching
 * SkillManager multiplier. A value read here therefore reflects only the skills active at that
 * moment.
 */
using Runtime.Modules;
/// <summary>
/// 速度管理器
/// </summary>
public class LineSpeedManager:Singleton<LineSpeedManager>
{
    public float GetMaterialSpeed(int factoryId, int lineId)
    {
        var stationLv = FactoryModel.Instance.GetMaterialStationLv(factoryId, lineId);
        // No skill multiplier applies to the material station speed.
        var speed = MaterialStationLvTable.Instance.GetTbFloat(stationLv.ToString(), "speed");
        return speed;
    }

    public float GetProcessSpeed(int factoryId, int lineId, int processId)
    {
        var stationLv = FactoryModel.Instance.GetProcessStationLv(factoryId, lineId, processId);
        var speed = ProcessingStationLvTable.Instance.GetTbFloat(stationLv.ToString(), "speed");
        var workMultiPara = ProcessStationTable.Instance.GetTbFloat(processId.ToString(), "workMultiPara");
        // The level speed is seconds a product: speed 2 and workMultiPara 1.5 give 3, and a skill's
        // ProcessSpeed 2 makes that 1.5.
        return GlobalConfig.CalProcessWorkSpeed(speed, workMultiPara) / SkillManager.Instance.ProcessSpeed;
    }

     public float GetProductMoveSpeed(int factoryId, int lineId)
    {
        var initSpeed = LineTable.Instance.GetTbFloat(lineId.ToString(), "speed");
        var stationLv = FactoryModel.Instance.GetBoxStationLv(factoryId, lineId);
        // The pack station's level picks a speed multiplier rather than a speed.
        var multi = PackStationLvTable.Instance.GetTbFloat(stationLv.ToString(), "speedMulti");
        // Example: line speed 1.5, pack speedMulti 1.2 and an active pack skill (2) give 3.6.
        return GlobalConfig.CalLineSpeed(initSpeed, multi)*SkillManager.Instance.ProductMoveSpeed;
    }

     public string GetProcessSkin(int factoryId, int lineId, int processId)
     {
         var stationLv = FactoryModel.Instance.GetProcessStationLv(factoryId, lineId, processId);
         var skinName = "";
         // Levels below 3 use sk1, 3 to 7 use sk2, and 8 or higher use sk3; the other three skin
         // methods use the same tiers, so level 8 gives sk3 everywhere.
         if (stationLv < 3)
         {
             skinName = "sk1";
         } else if (stationLv < 8)
         {
             skinName = "sk2";
         }
         else
         {
             skinName = "sk3";
         }

         return skinName;
     }

     public string GetMaterialSkin(int factoryId, int lineId)
     {
         var stationLv = FactoryModel.Instance.GetMaterialStationLv(factoryId, lineId);
         //需要单独处理默认皮肤
         var skinName = "sk1";
         
         if (stationLv < 3)
         {
             skinName = "sk1";
         } else if (stationLv < 8)
         {
             skinName = "sk2";
         }
         else
         {
             skinName = "sk3";
         }

         return skinName;
     }
     public string GetTransSkin(int factoryId, int lineId)
     {
         var stationLv = FactoryModel.Instance.GetTransStationLv(factoryId, lineId);
         // Every branch assigns a name, so the empty start value is never returned.
         var skinName = "";
         
         if (stationLv < 3)
         {
             skinName = "sk1";
         } else if (stationLv < 8)
         {
             skinName = "sk2";
         }
         else
         {
             skinName = "sk3";
         }
         
         
         return skinName;
     }

     public string GetPackSkin(int factoryId, int lineId)
     {

         var stationLv = FactoryModel.Instance.GetBoxStationLv(factoryId, lineId);
         //需要单独处理默认皮肤
         var skinName = "sk1";
         
         if (stationLv < 3)
         {
             skinName = "sk1";
         } else if (stationLv < 8)
         {
             skinName = "sk2";
         }
         else
         {
             skinName = "sk3";
         }

         return skinName;
     }
     
     public float GetTruckSpeed()
     {
         // Base 2 times TransSpeed gives 10 during the trans skill (5) and 4 during the global
         // skill alone.
         return 2 * SkillManager.Instance.TransSpeed;
     }
     
   
   
}

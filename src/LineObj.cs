using System.Collections.Generic;
using System.Linq;
using PathCreation;
using Runtime.Modules;
using Runtime.Modules.Task;
using Runtime.Objects;
using UnityEngine;

/// <summary>
/// 线逻辑对象，单关联生产线
/// </summary>
public class LineObj : MonoBehaviour
{
    // 工厂Id
    private int factoryId;
    // 生产车间线ID
    private int lineId;
    // 本路线Path
    public PathCreator pathCreator;
    // 已行进距离
    private float distanceTravelled;
    // 生产站
    public MaterialStationObj materialStation;
    // 加工站
    public ProcessStationObj processStation;
    /// <summary>
    /// 记录每个产品沿线走的距离, Key: product, Value： 走过的距离
    /// </summary>
    private Dictionary<Product, float> productDistance;
    // 产品沿线走的速度
    public float lineSpeed = 5f;

    private void Start()
    {
        // The dictionary is created in Start, so AddProductToLine or RemoveProduct before Start
        // would hit null.
        productDistance= new Dictionary<Product, float>();
    }

    public void Init(int factoryId, int lineId)
    {
        this.factoryId = factoryId;
        this.lineId = lineId;
        Debug.Log(factoryId);
        Debug.Log($"gongchangiD：{factoryId}, lineId: {lineId}");
        // 获取物质站
        int materialId = Singleton<FactoryInterface>.Instance.GetMaterialStationId(lineId);
        // 获取装箱站
        int boxStationId = Singleton<FactoryInterface>.Instance.GetBoxStationId(lineId);
        // 获取运输站
        int transStationId = Singleton<FactoryInterface>.Instance.GetTransStationId(lineId);
        // 获取加工站1，这里是加工站列表
        int[] processStationIds = Singleton<FactoryModel>.Instance.GetProcessStations(lineId).ToArray();
        
       Debug.Log($"materialId:{materialId}, boxStationId: {boxStationId}, transStationId: {transStationId}");
        
        // 测试代码：材料站
        materialStation.Init(factoryId, lineId, materialId, this);
        // 测试代码：加工站
       processStation.Init(factoryId, lineId, this);
        // 旧版材料站（带动画）同样开工
        foreach (var station in GetComponentsInChildren<MaterialStation>()) station.Init(factoryId, lineId, materialId, this);
    }
    
    // 产品从生产线上退出之后， 产品不再记录。 
    public void RemoveProduct(Product product)
    {
        // Removing an unknown product is a silent no-op.
        if (productDistance.ContainsKey(product))
        {
            productDistance.Remove(product);
        }
    }

    private int GetFactoryId()
    {
        return 10001;
    }

    public void AddProductToLine(Product product)
    {
        // Add throws if the product is already on the line. It joins where it stands, so a processed
        // product goes on from its process station.
        productDistance.Add(product, pathCreator.path.GetClosestDistanceAlongPath(product.transform.position));
    }

    // Update is called once per frame
    void Update()
    {
        // Indexing with ElementAt keeps the value write from invalidating a foreach enumerator, at
        // O(n) per element.
        for (int i = 0; i < productDistance.Count; i++)
        {
            KeyValuePair<Product, float> product = productDistance.ElementAt(i);
            productDistance[product.Key] += lineSpeed * Time.deltaTime;
            // Each product is placed by the distance it has travelled along the path, at lineSpeed
            // units per second.
            product.Key.transform.position= pathCreator.path.GetPointAtDistance(productDistance[product.Key]);
        }
    }
}

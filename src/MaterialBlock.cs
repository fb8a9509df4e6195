/*
 * A material machine block that spawns products onto its production line. Start sets up the child
 * Tuk with a fixed skin name and leaves it idle. It also registers a callback that, given a
 * position, switches the Tuk to working and creates a product there. Init supplies the factory,
 * line, station id, ordered path list and this block's path object, and reads the product id from
 * MaterialStationTable. Each frame, the Tuk's skin and animation time scale follow
 * LineSpeedManager's values for the line. A new product gets the price for the station level,
 * starts at the position of objParent in the path list, and begins moving at speed 1.
 */
using System.Collections.Generic;
using Runtime.Modules;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class MaterialBlock : Block
{
    public Tuk tuk;
    // 该机器上的物质区
    public List<PathBlock> PathList { get; set; }

    public int materialStationId;

    private int productId;

    private float makeTime = 0;
    private List<Transform> LinePathObjs;
    private Transform objParent;
    int factoryId;
    int lineId;

    // Start is called before the first frame update
    void Start()
    {
        blockType = "MaterialBlock";
        string skinName = GetTukName();
        
        tuk = GetComponentInChildren<Tuk>();
        tuk.Init(skinName, true);
        tuk.SetActions(null, (Vector2 pos) =>
        {
            // 待机状态，收到产物即开始工作，并且请求分配产品pos
            tuk.Work(true);
            // 生成产物
            CreateProduct(pos);
        });
        tuk.Work(false); // 默认是不工作的
    }

    void Update()
    {
        if (tuk == null)
        {
            return;
        }
        
        // 从数据获取生产速度
        float speed = Singleton<LineSpeedManager>.Instance.GetMaterialSpeed(factoryId, lineId);

        // 从数据获取换皮肤
        tuk.TukSkin = Singleton<LineSpeedManager>.Instance.GetMaterialSkin(factoryId, lineId);

        // 开始工作时，修改动画效果
        if (makeTime == 0)
        {
            makeTime = GetMakeTime();
        }
        // The time scale is the full cycle length divided by speed. With idletomake at 0.5s and
        // make at 1.5s, a speed of 4 gives a scale of 0.5, so one cycle takes 4 seconds of real
        // time.
        tuk.SetTimeScale(makeTime / speed);
    }
    
    /// <summary>
    /// 获取一次完整动作所需时间
    /// </summary>
    /// <returns></returns>
    private float GetMakeTime()
    {
        var idleToMake = tuk.skeletonAnimation.skeletonDataAsset.GetAnimationStateData().SkeletonData.FindAnimation("idletomake").Duration;
        var make = tuk.skeletonAnimation.skeletonDataAsset.GetAnimationStateData().SkeletonData.FindAnimation("make").Duration;
        return idleToMake + make;
    }

    public void Init(int factoryId, int lineId, int materialStationId, List<Transform> LinePathObjs, Transform objParent)
    {
        this.materialStationId = materialStationId;
        this.factoryId = factoryId;
        this.lineId = lineId;
        this.LinePathObjs = LinePathObjs;
        this.objParent = objParent;

        productId = Singleton<MaterialStationTable>.Instance.GetTbInt(materialStationId.ToString(), "productId");
    }

    // 获得这个材料的价格
    public int GetProductPrice()
    {
        // The price combines the station's base price with the priceRise of its current level
        // through GlobalConfig.CalMaterialPrice.
        int itemPrice = Singleton<MaterialStationTable>.Instance.GetTbInt(materialStationId.ToString(), "price");
        int priceRise = Singleton<MaterialStationLvTable>.Instance.GetTbInt(
            Singleton<FactoryModel>.Instance.GetMaterialStationLv(factoryId, lineId).ToString(), "priceRise");
        return GlobalConfig.CalMaterialPrice(itemPrice, priceRise);
    }
    
    private string GetTukName()
    {
        return "Tuk1";
    }

    private void CreateProduct(Vector2 pos)
    {
        var product = MonoSingleton<ProductCreator>.Instance.CreateProduct(productId);

        int curPathIndex= 0;
        // If objParent is not in the list, the index stays 0 and the product starts on the first
        // path.
        for (int i = 0; i < LinePathObjs.Count; i++)
        {
            if (LinePathObjs[i] == objParent)
            {
                curPathIndex = i;
                break;
            }
        }

        product.Price = this.GetProductPrice();
        product.curPathIndex = curPathIndex;
        product.LinePathObjs = LinePathObjs;
        product.SetLineData(factoryId, lineId);
        // 生产速度
        product.speed = 1f;
        product.gameObject.transform.position = pos;
        // 产品开始移动
        product.BeginMove();
    }
}

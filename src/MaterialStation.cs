/*
 * A material station that spawns products on a timer and passes them to its line. Start loops the
 * make animation at four times normal speed. Init stores the ids and the line and starts a loop
 * that waits for the station's speed value from FactoryInterface. After each wait, the loop
 * instantiates the product prefab at productPos, gives it the material's product id and price, and
 * adds it to the LineObj.
 */
using System.Collections;
using System.Collections.Generic;
using Runtime.Modules;
using Runtime.Objects;
using UnityEngine;

/// <summary>
/// 物质站
/// </summary>
public class MaterialStation : MonoBehaviour
{
    [Tooltip("产品生成位置")]
    public Transform productPos;
    public Animator ani;
    public GameObject product;
    private int factoryId;
    private int lineId;
    private LineObj lineCmp;
    private int materialId;
    
    // Start is called before the first frame update
    void Start()
    {
        ani.Play("make");
        ani.speed = 4;
    }


    public void Init(int factoryId, int lineId, int materialId, LineObj lineCmp = null)
    {
        this.factoryId= factoryId;
        this.lineId= lineId;
        this.materialId = materialId;
        this.lineCmp = lineCmp;
        // Every Init call starts another timer loop.
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        while (true)
        {
            // The wait is read again every cycle, so a speed change takes effect from the next
            // product on.
            yield return new WaitForSeconds(GetCD());
            MakeMaterial();
        }
    }

    public float GetCD()
    {
        return Singleton<FactoryInterface>.Instance.GetMaterialStationSpeed(factoryId, lineId, materialId);
    }

    private void MakeMaterial()
    {
        Product product = Instantiate(this.product, productPos.position, Quaternion.identity).GetComponent<Product>();
        // 物质生成物品价格及id
        int productId = Singleton<FactoryInterface>.Instance.GetMaterialProductId(materialId);
        int productPrice = Singleton<FactoryInterface>.Instance.GetMaterialProductPrice(materialId);
        Debug.Log($"产出物品{productId}, price: {productPrice}");
        product.Init(productId, productPrice);
        
        lineCmp.AddProductToLine(product);
    }
}

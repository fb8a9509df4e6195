/*
 * Represents one item on a line: Init sets its id and price and loads its sprite from the texture
 * named in the product table.
 */
using Runtime.Modules;
using UnityEngine;

namespace Runtime.Objects
{
public class Product: MonoBehaviour
{
    private float priceAdd; // 必须走完线程的最终售价加成
    private int productId;
    private int price; // 线程起点的初始价格
    bool isAddToLine;
    public int ProductId => productId;
    public int Price => price;
    public void Init(int productId, int price = 0)
    {
        this.productId = productId;
        this.price = price;
        ShowProduct(productId);
    }
    
    void ShowProduct(int id)
    {
        // 显示产品表里该产品的图片
        string path = Singleton<ProductTable>.Instance.GetTbStr(id.ToString(), "filename");
        // Resources.Load returns null when no asset is found at the path, and the next line then
        // fails when it reads the size.
        Texture2D pic = (Texture2D)Resources.Load("Texture/Product/" + path);
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(pic, new Rect(0, 0, pic.width, pic.height), new Vector2(0.5f, 0.5f));
    }
    public void Destroy()
    {
        Destroy(gameObject, 1);
    }
}
}

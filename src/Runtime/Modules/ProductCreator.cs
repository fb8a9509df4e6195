/*
 * Builds a product object by instantiating the Prefabs/TestProduct resource and adding a
 * SpriteRenderer on the Product sorting layer. The sprite is cut, with a centred pivot, from the
 * whole texture named by the product table's filename column. It then adds a BoxCollider2D and
 * sets the id on the prefab's TestProduct component, which the prefab must carry.
 */
using Project.Framework;
using UnityEngine;

namespace Runtime.Modules
{
    public class ProductCreator : MonoSingleton<ProductCreator>
    {
        public TestProduct CreateProduct(int productId)
        {
            GameObject prefab = (GameObject)Resources.Load("Prefabs/TestProduct", typeof(GameObject));
            string path = Singleton<ProductTable>.Instance.GetTbStr(productId.ToString(), "filename");

            Texture2D pic = (Texture2D)Resources.Load("Texture/Product/" + path);
            var go = Instantiate(prefab);
            SpriteRenderer spriteRenderer = go.AddComponent<SpriteRenderer>();
            spriteRenderer.sortingLayerName = "Product";
            Sprite sprite = Sprite.Create(pic, new Rect(0, 0, pic.width, pic.height), new Vector2(0.5f, 0.5f));
            spriteRenderer.sprite = sprite;
            go.AddComponent<BoxCollider2D>();

            go.GetComponent<TestProduct>().ProductId = productId;
            return go.GetComponent<TestProduct>();
        }
    }
}

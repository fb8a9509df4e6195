/*
 * Takes a product off the line when it touches this station and its ProductId matches
 * inputProduct. It plays the process animation, and OnProcessEnd runs processTime seconds later.
 */
using UnityEngine;

namespace Runtime.Objects
{
public partial class ProcessStationObj
    {
        public Animator ani;            // 加工动画
        public float processTime = 1f;  // 加工动画时长，播完产出成品

        // 产品沿线经过加工台时交给它；要加工的产品离开产线
        private void OnTriggerEnter2D(Collider2D other)
        {
            var product = other.GetComponent<Product>();
            if (product != null && product.ProductId == inputProduct)
            {
                lineCmp.RemoveProduct(product);
                ProcessProduct(product);
            }
        }

        void PlayProcessAnimation()
        {
            ani.Play("process");
            // Invoke finds the method by its name string, so renaming OnProcessEnd stops the call
            // without any compile error.
            Invoke("OnProcessEnd", processTime);
        }
    }
}

/*
 * Spawns raw products on a timer and hands them to its line. Init stores the ids and the line,
 * then starts a coroutine that waits the level-based interval and makes one product per pass. Each
 * product is instantiated from the prefab, given its id and price from the material table, and
 * added to the line.
 */
using Runtime.Modules;
using UnityEngine;

namespace Runtime.Objects
{
public class MaterialStationObj: MonoBehaviour
    {
        private int factoryId;
        private int lineId;
        private int materialId;
        private LineObj lineCmp;

        public GameObject product;//半成品对象
        void Start()
        {
        }

        public void Init(int factoryId, int lineId, int materialId, LineObj lineCmp = null)
        {
            this.factoryId = factoryId;
            this.lineId = lineId;
            this.materialId = materialId;
            this.lineCmp = lineCmp;
            // Each call starts its own timer loop, which runs until the object is disabled or
            // destroyed.
            this.StartCoroutine(Timer());
        }

        private System.Collections.IEnumerator Timer()
        {
            while (true)
            {
                // The interval is read again on every pass, so a level change takes effect after
                // the current wait ends.
                yield return new WaitForSeconds(GetCD());
                MakeMaterial();
            }
        }

        /// <summary>
        /// Seconds, from the level table.
        /// </summary>
        public float GetCD()
        {
            return Singleton<FactoryInterface>.Instance.GetMaterialStationSpeed(factoryId, lineId, materialId);
        }

        private void MakeMaterial()
        {
            var obj = GameObject.Instantiate(product, transform.position, Quaternion.identity);
            var cmp = obj.GetComponent<Product>();
            // 制造什么
            int prodId = Singleton<FactoryInterface>.Instance.GetMaterialProductId(materialId);
            int prodPrice = Singleton<FactoryInterface>.Instance.GetMaterialProductPrice(materialId);
            Debug.Log($"产出物品{prodId}, price: {prodPrice}");
            cmp.Init(prodId, prodPrice);
            lineCmp.AddProductToLine(cmp);
        }
    }   
}

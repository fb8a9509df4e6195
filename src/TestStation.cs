using UnityEngine;
using Runtime.Objects;
public class TestStation : MonoBehaviour
{
    public LineObj line;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// Every 2D trigger that enters is taken off the line and destroyed; GetComponent returns null
    /// when the object has no Product.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) 
    {
        line.RemoveProduct(other.gameObject.GetComponent<Product>());
        Destroy(other.gameObject);
    }
}

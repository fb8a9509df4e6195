/*
 * Opens a product arriving on the line into a box: the product is replaced by an openedBox
 * carrying its price, tagged with the parent BoxStation's factory and line, and sent to
 * targetPos1. Each frame the station loops "idle" at normal product speed and "make" otherwise.
 */
using Runtime.Tools;
using UnityEngine;

public class PackStation1 : MonoBehaviour
{
    private SkeletonAnimationController skeletonAnimationController;
    public GameObject openedBox;
   
    // Start is called before the first frame update
    void Start()
    {
        skeletonAnimationController = GetComponent<SkeletonAnimationController>();
    }

    public void Play(string state)
    {
        skeletonAnimationController.Play(state, true);
    }

    // Update is called once per frame
    void Update()
    {
        Play(Singleton<SkillManager>.Instance.ProductMoveSpeed == 1f ? "idle" : "make");  
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        // The box spawns 0.1 below the product, parented beside this station; other must carry
        // TestProduct and the parent a BoxStation.
        Vector2 movePos = new Vector2(other.gameObject.transform.position.x, other.gameObject.transform.position.y - 0.1f);
        GameObject newObj = Instantiate(openedBox, movePos, Quaternion.identity);
        newObj.transform.parent = this.transform.parent;
        int Price = other.gameObject.GetComponent<TestProduct>().Price;
        GameObject.Destroy(other.gameObject);
        int FactoryId = this.transform.parent.GetComponent<BoxStation>().FactoryId;
        int LineId = this.transform.parent.GetComponent<BoxStation>().LineId;
        newObj.GetComponent<BoxObj>().SetLineData(FactoryId, LineId);
        newObj.GetComponent<BoxObj>().Price = Price;
        newObj.GetComponent<BoxObj>().SetTargetPos(this.transform.parent.GetComponent<BoxStation>().targetPos1);
    }
}

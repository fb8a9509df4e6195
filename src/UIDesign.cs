/*
 * Start sets up the game through GameManager, adds 1 to the user's money and asks TaskModel for
 * task 1001's progress. Each frame, the A key shows a random tip through TipPanel and the B key
 * shows a fixed one.
 */
using System.Collections.Generic;
using UnityEngine;
using Runtime.Modules;

public class UIDesign : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Singleton<GameManager>.Instance.InitGame();
        Singleton<UserModel>.Instance.AddMoney(1);
        Singleton<TaskModel>.Instance.GetTaskProgressInfo(1001);
    }

    // Update is called once per frame
    void Update()
    {
        // The tip list is rebuilt every frame with seven entries. The integer Range excludes its
        // upper bound, so the random index covers 0 to 6.
        List<string> tips = new List<string>();
        tips.Add("以上代码中，我们在player Awake的时候去为handAnchor赋值。");

        tips.Add("如果我们将这步操作放在Start里，那么在other.cs中，当执行GetWeapon的时候就会出现handAnchor是null referenc");

        tips.Add("总结：我们尽量将其他Object的reference设置等事情放在Awake处理。然后将这些reference的Object的赋值设置放在Start()中来");

        tips.Add("当MonoBehavior有定义[ExecuteInEditMode]时");

        tips.Add("当我们为MonoBehavior定义了[ExecuteInEditMode]后，我们还需要关心Awake和Start在编辑器中的执行状况。");

        tips.Add(" 当该MonoBehavior在编辑器中被赋于给GameObject的时候，Awake, Start 将被执行。");

        tips.Add(" 当Play按钮被按下游戏开始以后，Awake, Start 将被执行。");

        if(Input.GetKeyDown(KeyCode.A))
        {
            int rd = Random.Range(0, tips.Count);
            TipPanel.Show(tips[rd]);
        }
        if(Input.GetKeyDown(KeyCode.B))
        {
            TipPanel.Show("你好啊 BBBB");
        }

    }
}

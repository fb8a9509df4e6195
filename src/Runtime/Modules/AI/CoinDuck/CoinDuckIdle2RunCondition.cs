/*
 * Timer condition that becomes true once a random wait has passed since its state was entered.
 * OnStateEnter resets the elapsed time and draws the wait between minTime and maxTime, and each
 * Statement call adds the frame's deltaTime.
 */
using System;
using TalsaLix.StateMachine;
using UnityEngine;

namespace Runtime.Modules.AI.CoinDuck
{
    [System.Serializable]
    public class CoinDuckIdle2RunCondition : ICondition
    {
        [SerializeField] private float minTime = 1f;
        [SerializeField] private float maxTime = 5f;

        [SerializeField] private float time;
        [SerializeField] private float targetTime;

        public override void Init(StateMachine stateMachine)
        {
            Debug.Log("初始化Run");
        }

        public override void OnStateEnter()
        {
            time = 0;
            // With the default bounds the wait falls between 1 and 5 seconds.
            targetTime = UnityEngine.Random.Range(minTime, maxTime);
        }

        public override void OnStateExit()
        {
            Debug.Log("退出 run状态");
        }

        public override bool Statement()
        {
            time += Time.deltaTime;
            if (time > targetTime)
            {
                return true;
            }

            return false;
        }
    }
}

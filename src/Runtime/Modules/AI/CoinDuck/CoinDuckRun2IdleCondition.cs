/*
 * Timer condition that becomes true after a random wait, drawn between minTime and maxTime each
 * time its state is entered, with elapsed time summed from deltaTime on every Statement call.
 */
using System;
using TalsaLix.StateMachine;
using UnityEngine;

namespace Runtime.Modules.AI.CoinDuck
{
    public class CoinDuckRun2IdleCondition : ICondition
    {
        [SerializeField] private float minTime = 1f;
        [SerializeField] private float maxTime = 5f;

        [SerializeField] private float time;
        [SerializeField] private float targetTime;

        public override void Init(StateMachine stateMachine)
        {
        }

        public override void OnStateEnter()
        {
            time = 0;
            targetTime = UnityEngine.Random.Range(minTime, maxTime);
        }

        public override void OnStateExit()
        {
        }

        public override bool Statement()
        {
            // Time is reset only in OnStateEnter, so once true the check stays true until the
            // state is entered again.
            time += Time.deltaTime;
            if (time > targetTime)
            {
                return true;
            }

            return false;
        }
    }
}

/*
 * State machine condition that is true while the DuckAI1 on the same game object has isClick set;
 * it caches that component in Init, so Init must run before Statement.
 */
using TalsaLix.StateMachine;
using UnityEngine;

namespace Runtime.Modules.AI.CoinDuck
{
    public class CoinDuckClickCondition : ICondition
    {
        private DuckAI1 _duckAI1;

        public override void Init(StateMachine stateMachine)
        {
            _duckAI1 = stateMachine.gameObject.GetComponent<DuckAI1>();
        }

        public override void OnStateEnter()
        {
        }

        public override void OnStateExit()
        {
            Debug.Log("退出状态");
        }

        public override bool Statement()
        {
            return _duckAI1.isClick;
        }
    }
}

/*
 * Condition that is true while DuckAI1.animationComplete equals "clicked"; CoinDuckClickState
 * resets that field to empty on exit.
 */
using TalsaLix.StateMachine;

namespace Runtime.Modules.AI.CoinDuck
{
    public class CoinDuckOnClickCondition : ICondition
    {
        private DuckAI1 duckAI1;

        public override void Init(StateMachine stateMachine)
        {
            duckAI1 = stateMachine.gameObject.GetComponent<DuckAI1>();
        }

        public override void OnStateEnter()
        {
        }

        public override void OnStateExit()
        {
        }

        public override bool Statement()
        {
            return duckAI1.animationComplete == "clicked";
        }
    }
}

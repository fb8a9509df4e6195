/*
 * Idle state that loops the idle animation on entry, using the animation controller it takes from
 * DuckAI1 in Init; its update and exit do nothing.
 */
using TalsaLix.StateMachine;
using Runtime.Tools;

namespace Runtime.Modules.AI.CoinDuck
{
    public class CoinDuckIdleState : IState
    {
        private SkeletonAnimationController _skeletonAnimationController;

        public override void Init(StateMachine stateMachine)
        {
            _skeletonAnimationController = stateMachine.GetComponent<DuckAI1>().skeletonAnimationController;
        }

        public override void OnUpdate()
        {
           
        }

        public override void OnStateEnter()
        {
            _skeletonAnimationController.Play("idle", true);
        }

        public override void OnStateExit()
        {
        }
    }
}

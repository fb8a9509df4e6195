/*
 * State that plays the one-shot clicked animation on entry and clears DuckAI1.animationComplete on
 * exit, using the animation controller it takes from DuckAI1 in Init.
 */
using TalsaLix.StateMachine;
using Runtime.Tools;
using UnityEngine;

namespace Runtime.Modules.AI.CoinDuck
{
    [System.Serializable]
    public class CoinDuckClickState : IState
    {
        private SkeletonAnimationController _skeletonAnimationController;
        private DuckAI1 duckAI1;


        public override void Init(StateMachine stateMachine)
        {
            duckAI1 = stateMachine.gameObject.GetComponent<DuckAI1>();
            _skeletonAnimationController = duckAI1.skeletonAnimationController;
        
        }

        public override void OnUpdate()
        {
         
        }

        public override void OnStateEnter()
        {
            _skeletonAnimationController.Play("clicked");
        }

        public override void OnStateExit()
        {
            // Clearing the name keeps CoinDuckOnClickCondition, which tests for "clicked", from
            // seeing the old value when this state is entered again.
            duckAI1.animationComplete = "";
        }
    }
}

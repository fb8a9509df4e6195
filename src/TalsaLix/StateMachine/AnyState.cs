/*
 * A state whose init, update, enter and exit hooks all do nothing.
 */
using UnityEngine;

namespace TalsaLix.StateMachine
{
    public class AnyState : IState
    {
        public override void Init(StateMachine stateMachine)
        {
        }

        public override void OnUpdate()
        {
        }

        public override void OnStateEnter()
        {
        }

        public override void OnStateExit()
        {
        }
    }
}

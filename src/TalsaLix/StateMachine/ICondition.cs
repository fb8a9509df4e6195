/*
 * Abstract condition that StateMachine initializes once, notifies on enter and exit, and polls
 * through Statement.
 */
using UnityEngine;

namespace TalsaLix.StateMachine
{
    public abstract class ICondition
    {
        public abstract void Init(StateMachine stateMachine);
        public abstract void OnStateEnter();
        public abstract void OnStateExit();
        public abstract bool Statement();
    }
}

/*
 * Abstract state that StateMachine initializes once, enters, updates each frame and exits.
 */
namespace TalsaLix.StateMachine
{
    public abstract class IState
    {
        public abstract void Init(StateMachine stateMachine);
        public abstract void OnUpdate();
        public abstract void OnStateEnter();
        public abstract void OnStateExit();
    }
}

/*
 * Runs a state machine as a MonoBehaviour. States and conditions are registered through
 * AddTransitionItem and AddAnyTransitionItem, which also call Init once per instance. Update does
 * nothing until SetDefaultState sets a current state. Each frame it takes at most one transition,
 * checking any-state transitions first and then the current state's own list, and then calls
 * OnUpdate on whichever state is current. Conditions receive OnStateEnter and OnStateExit when
 * their owning state is entered or left, and any-state conditions receive them on every switch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TalsaLix.StateMachine
{
    [Serializable]
    public class StateMachine : MonoBehaviour
    {

        [SerializeField] private IState _currentState;
        /// <summary>
        /// Cleared each frame and set when an any-state transition fires, so the current state's
        /// own list is skipped that frame.
        /// </summary>
        private bool anyStateTransition;

        /// <summary>
        /// Keyed by source state, with each list kept in registration order. Target states get
        /// empty entries.
        /// </summary>
        private Dictionary<IState, List<TransitionItem>> transDic = new Dictionary<IState, List<TransitionItem>>();

        [SerializeField] private List<IState> stateAwakedList = new List<IState>();

        [SerializeField] private List<ICondition> stateConditionAwakedList = new List<ICondition>();

        [SerializeField] private List<TransitionItem> _anyStateTransitionItems = new List<TransitionItem>();

        public void Update()
        {
            if(_currentState == null) return;
            
            anyStateTransition = false;
            // Checked in insertion order, and only the first true condition fires. The target may
            // equal the current state, in which case that state is exited and entered again.
            foreach (var anyTransitionItem in _anyStateTransitionItems)
            {
                if (anyTransitionItem.Condition.Statement())
                {
                    Transition(anyTransitionItem.ToState);
                    anyStateTransition = true;
                    break;
                }
            }

            if (!anyStateTransition && transDic.ContainsKey(_currentState))
            {
                foreach (var transItem in transDic[_currentState])
                {
                    if (transItem.Condition.Statement())
                    {
                        Transition(transItem.ToState);
                        break;
                    }
                }
            }

            // Runs on the state just entered when a transition happened this frame.
            _currentState.OnUpdate();
        }

        /// <summary>
        /// 用Unity编辑器自动存储里面的数据，如果运行状态机系统，发现这个没初始化会进行初始化。
        /// </summary>
        /// <param name="state"></param>
        public void AwakeState(IState state)
        {
            // Duplicates are skipped, so Init runs once per instance even when a state appears in
            // many transitions.
            if (!stateAwakedList.Contains(state))
            {
                stateAwakedList.Add(state);
                state.Init(this);
            }
        }
        
        public void AwakeStateCondition(ICondition condition)
        {
            // Same rule as AwakeState: a condition shared by several transitions is initialized
            // once.
            if (!stateConditionAwakedList.Contains(condition))
            {
                stateConditionAwakedList.Add(condition);
                condition.Init(this);
            }
        }

        public void AddTransitionItem(IState fromState, IState toState, ICondition condition)
        {
            var transItem = new TransitionItem()
            {
                ToState = toState,
                Condition = condition
            };
            
            // 将状态转移绑定到字典中，只会关联到发起转换的状态上
            if (!transDic.ContainsKey(fromState))
            {
                transDic.Add(fromState, new List<TransitionItem>());
            }
            transDic[fromState].Add(transItem);

            // 初始化一下两个状态，为了存储状态机已经有的状态
            if (!transDic.ContainsKey(toState))
            {
                // Gives the target state an entry, even an empty one, so lookups for it succeed.
                transDic.Add(toState, new List<TransitionItem>());
            }
            
            // 这里不能把条件挂到toState上，因为只有当前状态自己监听条件转换。
            
            AwakeState(fromState);
            // Initializes both states and the condition, each at most once.
            AwakeState(toState);
            AwakeStateCondition(condition);
        }

        /// <summary>
        /// Order: OnStateExit on the old state's conditions, exit the old state, enter the new one,
        /// then call OnStateEnter on every any-state condition and the new state's own conditions
        /// before the next frame polls them.
        /// </summary>
        void Transition(IState transitionState)
        {
            // Must run before _currentState changes, because it looks up the old state's
            // transition list. Example: with A→B on c1, B→A on c2 and any→C on c3, switching A to
            // B calls c3 exit, c1 exit, A exit, B enter, c3 enter, then c2 enter.
            ConditionOnExit();
            _currentState.OnStateExit();
            _currentState = transitionState;
            _currentState.OnStateEnter();

            // Runs after the assignment so that it reaches the new state's conditions.
            ConditonOnEnter();
        }

        void ConditonOnEnter()
        {
            foreach (var anyTransitionItem in _anyStateTransitionItems)
            {
                anyTransitionItem.Condition.OnStateEnter();
            }

            if(transDic.ContainsKey(_currentState)) {
                foreach(var transItem in transDic[_currentState])
                {
                    transItem.Condition.OnStateEnter();
                }
            }
        }

        void ConditionOnExit()
        {
            foreach (var anyTransitionItem in _anyStateTransitionItems)
            {
                anyTransitionItem.Condition.OnStateExit();
            }

            if(transDic.ContainsKey(_currentState)) {
                foreach (var transItem in transDic[_currentState])
                {
                    transItem.Condition.OnStateExit();
                }
            }
        }

        /// <summary>
        /// Calls neither OnStateExit on an earlier state nor Init on this one. A default state that
        /// was never registered by a transition therefore never receives Init.
        /// </summary>
        public void SetDefaultState(IState state)
        {
            _currentState = state;
            _currentState.OnStateEnter();
            ConditonOnEnter();
        }

        public void AddAnyTransitionItem(IState toState, ICondition condition)
        {
            var transitionItem = new TransitionItem()
            {
                ToState = toState,
                Condition = condition
            };
            
            // Kept outside transDic, and fired from any current state, with priority set by
            // insertion order.
            _anyStateTransitionItems.Add(transitionItem);

            AwakeState(toState);
            AwakeStateCondition(condition);
        }

        [Serializable]
        public struct TransitionItem
        {
            /// <summary>
            /// Target state entered when Condition.Statement returns true.
            /// </summary>
            public IState ToState;
            public ICondition Condition;
        }
    }
}

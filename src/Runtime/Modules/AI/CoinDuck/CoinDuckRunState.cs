/*
 * Run state that walks the duck between randomly chosen points of the polygonCollider2D held by
 * its DuckAI1. On entry it loops the run animation and picks a target. Each update it faces the
 * sprite toward the target and moves toward it at speed units per second. It picks a new point
 * when the target is within 0.01 units or when DuckAI1 reports IsCrash without IsCrashStay. With
 * no collider the state does nothing.
 */
using TalsaLix.StateMachine;
using Runtime.Tools;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Runtime.Modules.AI.CoinDuck
{
    [System.Serializable]
    public class CoinDuckRunState : IState
    {
        private SkeletonAnimationController _skeletonAnimationController;

        private StateMachine _stateMachine;

        [SerializeField] private float speed = 1f;


        private DuckAI1 _duckAI1;


        private Vector2 nextPos;

        public override void Init(StateMachine stateMachine)
        {
            _stateMachine = stateMachine;
            _skeletonAnimationController = stateMachine.GetComponent<DuckAI1>().skeletonAnimationController;
            _duckAI1 = _stateMachine.gameObject.GetComponent<DuckAI1>();
        }

        public override void OnUpdate()
        {
      
            
            
            if (_stateMachine.gameObject.GetComponent<DuckAI1>().polygonCollider2D == null)
            {
                return;
            }

            // A new target is chosen when IsCrash is set and IsCrashStay is not.
            if (_duckAI1.IsCrash && !_duckAI1.IsCrashStay)
            {
                GetNextPos();
            }

            Flip();

            _stateMachine.transform.position =
                Vector2.MoveTowards(_stateMachine.transform.position, nextPos, speed * Time.deltaTime);


            // MoveTowards never overshoots, so the duck ends exactly on the target and the 0.01
            // threshold then triggers the next pick.
            if (Vector2.Distance(_stateMachine.transform.position, nextPos) < 0.01f)
            {
                GetNextPos();
            }
        }

        private void Flip()
        {
            //翻转
            int scaleX = 1;
            // The sprite gets x scale -1 when the target is to the right, and 1 otherwise,
            // including when it is directly above or below.
            if (_stateMachine.transform.position.x < nextPos.x)
                scaleX = -1;
            _skeletonAnimationController.transform.localScale = new Vector3(scaleX, 1, 1);
        }

        private void GetNextPos()
        {
            if (_stateMachine.gameObject.GetComponent<DuckAI1>().polygonCollider2D == null)
            {
                return;
            }

            Vector2[] dotArray =
                _stateMachine.gameObject.GetComponent<DuckAI1>().polygonCollider2D.points;
            // The int overload of Random.Range excludes its upper bound, so every point can be picked.
            nextPos = dotArray[Random.Range(0, dotArray.Length)];
        }

        public override void OnStateEnter()
        {
            if (_stateMachine.gameObject.GetComponent<DuckAI1>().polygonCollider2D == null)
            {
                return;
            }

            _skeletonAnimationController.Play("run", true);
            GetNextPos();
        }

        public override void OnStateExit()
        {
        }
    }
}

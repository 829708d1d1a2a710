/*
 * Builds a tree with one sequence, whose condition always passes and whose action logs a message
 * and succeeds, and ticks it once in Awake, so the action runs a single time when the object
 * loads.
 */
using CleverCrow.Fluid.BTs.Trees;
using UnityEngine;
using CleverCrow.Fluid.BTs.Tasks;

	public class DummyTree : MonoBehaviour
	{
		public bool canAttack;
		public bool runAway;
		public bool approach;
		[SerializeField] private BehaviorTree _tree;

		private void Awake ()
		{
			canAttack = true;

			_tree = new BehaviorTreeBuilder (gameObject)
				.Sequence ("sequence")
					.Condition ("Custom Condition", () => {
						return true;
					})

					.Do ("Custom Action", () => {
						Debug.Log ("Custom action");
						return TaskStatus.Success;
					})
				.End()
				.Build ();
			// This is the one tick in this class; Update is empty, so the tree is not evaluated
			// again here.
			_tree.Tick ();
		}
		
		private TaskStatus FailDummy(){
			Debug.Log ("this will fail");
			return TaskStatus.Failure;
		}
		
		private TaskStatus DummyTask(){
			Debug.Log ("dummy task");
			return TaskStatus.Success;
		}

		private bool IfCanAttack(){
            Debug.Log ("Oui on passe bien ici ");
			return false;
		}

		private void Update ()
		{
		}
	}

/*
 * Builds a one-sequence tree whose condition always passes and whose action moves the object
 * upward and sideways. Update logs and ticks that tree every frame.
 */
using System;
using CleverCrow.Fluid.BTs.Trees;
using CleverCrow.Fluid.BTs.Tasks;
using UnityEngine;

public class TestTree : MonoBehaviour
{

    [SerializeField] private BehaviorTree _tree;
    void Awake()
    {
        _tree = new BehaviorTreeBuilder(gameObject)
        
        .Sequence("sequence")

            .Condition("Custom Test Condition", () => {
                UnityEngine.Debug.Log("[ * ] Passing in condition");
                return true;
            })
            .Do("Custom Action", () => {
                UnityEngine.Debug.Log("[ * ] Passing in do");
                Vector3 goTo = transform.position;
                goTo.y += 3;
                UnityEngine.Debug.Log("NEWPOS : " + goTo);
                // The test passes whenever y is below 100 or not even. From y = 0, goTo.y becomes
                // 3, then 7, with x plus 8. Failure needs an even y of at least 100.
                if( goTo.y % 2 != 0 || goTo.y < 100 )
                {
                    goTo.y += 4;
                    goTo.x += 8;
                } else {
                    UnityEngine.Debug.Log("[ * ] Do Failure");
                    return TaskStatus.Failure;
                }
                // Translate treats goTo as a relative offset along local axes, so the step is the
                // current position plus (8, 7, 0), not a move to that point.
                transform.Translate(goTo);
                UnityEngine.Debug.Log("[ * ] Do Success");
                return TaskStatus.Success;
            })
            
            .End()
            .Build();
        
    }

    // Update is called once per frame
    void Update()
    {   
        UnityEngine.Debug.Log("t");
        _tree.Tick();
        
    }
}
